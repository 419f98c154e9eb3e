// The host's part (what Unity and the scene files do): builds each scene when the game loads it,
// with the project's own scripts wired as a scene would wire them. It holds no game logic.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Scene building for every scene the game loads. Play starts a run, and Build, hooked to
/// SceneManager.sceneLoaded, builds each scene on every load, including loads started later by game
/// scripts. Buttons maps the names Program accepts after "click" to the current scene's actions.
/// </summary>
public static class Scenes
{
    /// <summary>Where the boat starts, the spot that B_BoatMovement.CheckIfFlipped puts it back to.</summary>
    public static readonly Vector3 BoatStart = new Vector3(-81, -0.35f, -446.7f);
    /// <summary>What each button of the current scene calls.</summary>
    public static readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>();
    /// <summary>
    /// Play is called once per run (each test calls it), but the sceneLoaded handler must be added
    /// only once; otherwise every later load would build the scene once for each hook.
    /// </summary>
    static bool hooked;

    /// <summary>Starts a new run in the named scene; it is built at the end of the first frame.</summary>
    public static void Play(string scene)
    {
        Engine.Reset();
        if (!hooked) SceneManager.sceneLoaded += (s, mode) => Build(s.name);
        hooked = true;
        SceneManager.LoadScene(scene);
        // One frame here means Play returns with the scene already built and wired.
        Engine.Frame();
    }

    /// <summary>
    /// Buttons is cleared first, so a previous scene's buttons can't be pressed. A scene name not
    /// listed in the switch builds nothing at all.
    /// </summary>
    static void Build(string scene)
    {
        Buttons.Clear();
        if (scene == "Disclaimer" || scene == "Controls" || scene == "Main2" || scene == "Credits") Make("Mouse", Vector3.zero, typeof(MouseHide));
        switch (scene)
        {
            case "Disclaimer":
                // Each LevelManager gets the flag for the scene it lives in; Controls uses a
                // different flag, and its fade is told the same.
                Make("LevelManager", Vector3.zero, typeof(LevelManager)).GetComponent<LevelManager>().disclaimerIsCurrentScene = true;
                Make("White Screen", Vector3.zero, typeof(Image), typeof(WhiteScreenFade));
                OceanSounds();
                break;
            case "Controls":
                Make("LevelManager", Vector3.zero, typeof(LevelManager)).GetComponent<LevelManager>().controlsIsFinalScene = true;
                Make("White Screen", Vector3.zero, typeof(Image), typeof(WhiteScreenFade)).GetComponent<WhiteScreenFade>().controlsIsScene = true;
                break;
            case "Main2":
                Main2();
                break;
            case "Credits":
                Credits();
                break;
            case "Trailer":
                // Three trailer butterflies are placed at heights 2, 3 and 4 and at z 0, 4 and 8,
                // each with a Body child carrying an Animator.
                for (int i = 0; i < 3; i++)
                {
                    var fly = Make("Trailer Butterfly " + (i + 1), new Vector3(0, 2 + i, 4 * i), typeof(TrailerButterfly));
                    fly.GetComponent<TrailerButterfly>().xRadius = 6;
                    Child(fly, "Body", Vector3.zero, typeof(Animator));
                }
                break;
            case "Prototype":
                Prototype();
                break;
            case "FollowMouse":
                // The camera gets the MainCamera tag, the one Unity's Camera.main looks for.
                Make("Main Camera", new Vector3(0, 1, -10), typeof(Camera)).tag = "MainCamera";
                Make("Follower", Vector3.zero, typeof(FollowMouse)).GetComponent<FollowMouse>().depth = 5;
                break;
        }
    }

    /// <summary>
    /// Public so that tests can place their own objects, as the camera test does with its wall.
    /// </summary>
    public static GameObject Make(string name, Vector3 position, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// The parent is set before localPosition, so the given position is relative to the parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 localPosition, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = localPosition;
        return go;
    }

    // Placed relative to where the boat starts, facing +z.
    static GameObject At(string name, float x, float y, float z, params Type[] types) => Make(name, BoatStart + new Vector3(x, y, z), types);

    /// <summary>
    /// Each call adds another BoxCollider, a trigger unless told otherwise; a given tag replaces
    /// the object's current tag.
    /// </summary>
    static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = true, string tag = null)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        if (tag != null) go.tag = tag;
        return box;
    }

    /// <summary>A silent placeholder clip.</summary>
    static AudioClip Clip(string name, float seconds = 1.5f) => AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false);
    /// <summary>
    /// Names run from "name 0" to "name count-1": Clips("girly", 23) gives girly 0 through girly
    /// 22, the names the tests look for in Engine.sounds. Each clip is mono at 8000 samples a
    /// second, so 1.5 seconds is 12000 samples.
    /// </summary>
    static AudioClip[] Clips(string name, int count) => Enumerable.Range(0, count).Select(i => Clip(name + " " + i)).ToArray();

    /// <summary>
    /// Each call adds a further AudioSource, so an object given two sounds has two sources.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip, float seconds = 1.5f)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = Clip(clip, seconds);
        return source;
    }

    static void OceanSounds()
    {
        var ocean = Make("OceanSounds", Vector3.zero);
        Sound(ocean, "ocean waves", 3600);
        ocean.AddComponent<OceanSounds>();
    }

    /// <summary>
    /// Builds the whole playable level. Order matters where one object is handed to another: the
    /// sister exists before Catching and the sister fly take her, the camera before the big fly and
    /// the white screen, and the ending flies before LevelManager.
    /// </summary>
    static void Main2()
    {
        // The ocean sounds may already exist from the Disclaimer scene; a new set is made only
        // when Find returns none.
        if (GameObject.Find("OceanSounds") == null) OceanSounds();

        var girlySounds = Make("GirlySounds", Vector3.zero, typeof(AudioSource), typeof(GirlySounds));
        girlySounds.GetComponent<GirlySounds>().audioClip = Clips("girly", 23);
        var impactSounds = Make("ImpactSounds", Vector3.zero, typeof(AudioSource), typeof(ImpactSounds));
        impactSounds.GetComponent<ImpactSounds>().audioClip = Clips("impact", 2);
        var netSounds = Make("NetSounds", Vector3.zero, typeof(AudioSource), typeof(NetSounds));
        netSounds.GetComponent<NetSounds>().audioClip = Clips("net", 3);

        // The boat: it keeps to the water and stays upright.
        var boat = At("Boat", 0, 0, 0);
        boat.tag = "Boat";
        var body = boat.AddComponent<Rigidbody>();
        body.drag = 1;
        body.angularDrag = 0.6f;
        // Height and the X and Z rotations are frozen, so physics can only slide the boat across
        // the water and turn it about Y; the float test clears these constraints to see
        // BoatFloat's lift.
        body.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        // This box is solid rather than a trigger, so the boat collides with islands and rocks.
        Box(boat, 2, 1, 4, false);
        Sound(boat, "engine", 3600);
        var motor = Child(boat, "Motor", new Vector3(0, 0, -2));
        var movement = boat.AddComponent<B_BoatMovement>();
        movement.maxSpeed = 14;
        movement.speedIncrease = 0.2f;
        movement.noAccelTurnRate = movement.accelTurnRate = 0.6f;
        movement.propSpeed = 50;
        movement.topBackwardSpeed = 5;
        movement.backwardSpeedIncrease = 0.1f;
        movement.motor = motor;
        movement.propeller = Child(motor, "Propeller", new Vector3(0, -0.5f, -0.3f));
        var hull = new Mesh();
        // The eight corners of a 2 by 1 by 4 box: i % 2 picks x as -1 or 1, i / 2 % 2 picks y as
        // -0.5 or 0.5, and i / 4 picks z as -2 or 2; i = 5 gives (1, -0.5, 2).
        hull.vertices = Enumerable.Range(0, 8).Select(i => new Vector3(i % 2 * 2 - 1, i / 2 % 2 - 0.5f, i / 4 * 4 - 2)).ToArray();
        // Each normal points straight up or down, by the sign of its corner's y.
        hull.normals = hull.vertices.Select(v => new Vector3(0, Mathf.Sign(v.y), 0)).ToArray();
        boat.AddComponent<MeshFilter>().mesh = hull;
        var floating = boat.AddComponent<BoatFloat>();
        floating.force = 2;
        var staying = boat.AddComponent<StayingInTheWater>();
        staying.pushForce = 30;
        // PushBackToMap turns about 1 - e^(-turnSpeed / 2) of the way to MapBounds: 98% here.
        staying.turnSpeed = 8;
        staying.centerOfBoat = Child(boat, "Center Of Boat", Vector3.zero);
        var islandSounds = boat.AddComponent<OceanSoundsBoatManager>();
        // The spray sits just behind the boat at z -2.5; its emission rises in steps of 5 up to
        // 100.
        var kickup = Child(boat, "Kickup", new Vector3(0, 0, -2.5f), typeof(ParticleSystem), typeof(ParticleMotorKickup));
        var spray = kickup.GetComponent<ParticleMotorKickup>();
        spray.kickup = true;
        spray.emissionIncrease = 5;
        spray.finalEmission = 100;

        // The girl, her faces and her net.
        var girly = Child(boat, "Girly", new Vector3(0, 0.5f, 0), typeof(Animator));
        var animator = girly.GetComponent<Animator>();
        // Each pair names an Animator bool and the state that goes with it.
        animator.table = new[]
        {
            ("isCrashingHard", "Crash (Hard)"), ("isCrashingSoft", "Crash (Soft)"), ("caughtLordFly", "Catch Lord Fly (Part 2)"),
            ("holdingBothTriggers", "Net Up"), ("holdingLeftTrigger", "Net Left"), ("holdingRightTrigger", "Net Right"),
            ("isPaused", "Reading Loop"), ("canYawn", "Yawning"), ("isIdle3", "Idle 3"), ("isBalancing", "Balancing"),
        };
        // The run begins with the girl reading; the boat test expects this flag to stay set for
        // about the first 4.5 seconds.
        animator.SetBool("isPaused", true);
        var net = Child(girly, "Net Hitbox", new Vector3(0, 1, 0), typeof(CatchingManagement));
        // The net hitbox is a 6 by 3 by 6 trigger tagged Net; its rim is a same-size trigger
        // tagged Audio.
        Box(net, 6, 3, 6, true, "Net");
        net.GetComponent<CatchingManagement>().girlyAnimator = animator;
        Box(Child(net, "Net Rim", Vector3.zero), 6, 3, 6, true, "Audio");
        // The sister is made here, active, so she can be handed to Catching and the sister fly,
        // and she is only switched off once all wiring is done.
        var sister = At("Sister", 20, 1, 140, typeof(Sister));
        var catching = girly.AddComponent<Catching>();
        catching.netHitbox = net;
        catching.faceMaterial = new Material();
        catching.idleTexture = new Texture("idle");
        catching.idleBlinkTexture = new Texture("blink");
        catching.smileTexture = new Texture("smile");
        catching.crashTexture = new Texture("crash");
        catching.yawnTexture = new Texture("yawn");
        catching.readingTexture = new Texture("reading");
        catching.determinedTexture = new Texture("determined");
        catching.boat = boat;
        catching.particles = kickup;
        catching.sister = sister;
        var blinking = girly.AddComponent<Blinking>();
        blinking.bodyMaterial = new Material();
        blinking.idleTexture = new Texture("body");
        blinking.blinkTexture = new Texture("body blink");
        var lookTarget = Child(girly, "Look Target", new Vector3(0, 3, 2), typeof(IKAnimation));
        lookTarget.GetComponent<IKAnimation>().girlyAnimator = animator;
        var ik = girly.AddComponent<IKControl>();
        ik.ikActive = true;
        ik.lookObj = lookTarget.transform;
        ik.rightHandObj = Child(girly, "Net Handle", new Vector3(0.5f, 1, 0.5f)).transform;

        // The camera rig: it orbits the boat, and the camera moves out with speed.
        var rig = At("Camera Rig", 0, 1.5f, 0, typeof(CameraOrbit));
        // The secondary pivot and the camera both start at (0, 2, -8) behind the rig; the camera
        // test expects the pivot to move up and back as the boat speeds up.
        var secondaryPivot = Child(rig, "Camera Secondary Pivot", new Vector3(0, 2, -8), typeof(CameraSpeedAdjust));
        secondaryPivot.GetComponent<CameraSpeedAdjust>().boatObject = movement;
        var camera = Child(rig, "Main Camera", new Vector3(0, 2, -8), typeof(Camera), typeof(CameraDepth_ForWater), typeof(EnableCameraDepthInForward), typeof(Bloom));
        camera.tag = "MainCamera";
        camera.GetComponent<Bloom>().enabled = false;
        var orbit = rig.GetComponent<CameraOrbit>();
        orbit.boat = boat;
        orbit.camera = camera;
        orbit.cameraSecondaryPivot = secondaryPivot;
        orbit.cameraCenterPivot = Child(rig, "Camera Center Pivot", Vector3.zero);
        orbit.snapBackTime = 1;
        At("Boat Follower", 0, 0, 0, typeof(Follow)).GetComponent<Follow>().boat = boat;
        At("Ocean", 0, 0.3f, 0, typeof(OceanFollow)).GetComponent<OceanFollow>().boat = boat;
        var chase = At("Chase View", 0, 5, -10, typeof(CameraController)).GetComponent<CameraController>();
        chase.player = boat;
        chase.distanceFromPlayer = 10;
        var clouds = At("Clouds", 0, 80, 0, typeof(CloudMovement));
        clouds.GetComponent<CloudMovement>().cloudSpeed = 1;

        // Butterflies: a spawner beside the boat, one farther off and a ring of them out in open
        // water, with more than 100 to catch.
        var prefab = Engine.Prefab(Make("Butterfly", Vector3.zero, typeof(ButterflyAI), typeof(ButterflyBeingCaught)));
        Butterfly(prefab, "Butterfly");
        var logic = At("Butterfly Spawner Logic", 0, 0, 0, typeof(ButterflySpawnerLogic)).GetComponent<ButterflySpawnerLogic>();
        logic.totalButterfliesRemaining = 300;
        // Twenty-one spawners: two at fixed spots, and 19 evenly spaced on a circle of radius 160
        // around (0, 100) from the start; i = 0 lands at (0, 1, 260).
        logic.butterflySpawnerArray = new[] { At("Butterfly Spawner 1", 5, 1, 12), At("Butterfly Spawner 2", -60, 1, 120) }
            .Concat(Enumerable.Range(0, 19).Select(i => At("Butterfly Spawner " + (i + 3),
                160 * (float)Math.Sin(i * 2 * Math.PI / 19), 1, 100 + 160 * (float)Math.Cos(i * 2 * Math.PI / 19)))).ToArray();
        foreach (var spawner in logic.butterflySpawnerArray)
        {
            var s = spawner.AddComponent<ButterFlySpawner>();
            s.butterflyToSpawn = prefab;
            s.boatTransform = boat.transform;
            spawner.AddComponent<ButterflySpawnerDisable>();
        }

        // The tree butterfly rests on the big tree ahead.
        var tree = At("Big Tree", 0, 0, 60, typeof(AudioSource), typeof(BigTree));
        tree.GetComponent<AudioSource>().clip = Clip("tree rustle");
        tree.GetComponent<BigTree>().boatGameObject = boat;
        Box(tree, 12, 10, 12);
        // The tree butterfly rests 4 units up at the tree's spot, and its waypoint lies 15 units
        // to the side.
        var treeFly = Butterfly(At("Tree Butterfly", 0, 4, 60, typeof(TreeButterflyAI)), "Tree Butterfly").GetComponent<TreeButterflyAI>();
        treeFly.bigTree = tree;
        treeFly.treeButterflyWaypoint = At("Tree Butterfly Waypoint", 15, 2, 70).transform;

        // The waypoint race starts ahead and circles out beyond the tree.
        var race = At("Butterfly Race Start", 0, 0, 30, typeof(ButterflyRaceStart));
        Box(race, 20, 6, 4);
        var sight = At("Sight Trigger", 0, 0, 90, typeof(SightTrigger));
        Box(sight, 20, 6, 4);
        var racer = Butterfly(At("Waypoint Butterfly", 8, 2, 30, typeof(WaypointAI)), "Waypoint Butterfly").GetComponent<WaypointAI>();
        racer.sightTrigger = sight;
        racer.butterflyRaceStart = race;
        // 130 waypoints on a circle of radius 60 around (0, 150); i = 0 is at (0, 2, 90), the
        // sight trigger's spot, and i = 65 at (0, 2, 210).
        racer.waypoints = Enumerable.Range(0, 130).Select(i => At("Race Waypoint " + i,
            60 * (float)Math.Sin(i * 2 * Math.PI / 130), 2, 150 - 60 * (float)Math.Cos(i * 2 * Math.PI / 130)).transform).ToArray();
        race.GetComponent<ButterflyRaceStart>().sightTrigger = sight;
        race.GetComponent<ButterflyRaceStart>().waypointButterfly = racer.gameObject;

        // The chime butterfly hides when the boat comes by and answers the three chimes.
        var hide = At("Chime Hide Trigger", -30, 0, 10, typeof(ChimeButterflyHideTrigger));
        Box(hide, 10, 6, 10);
        var chimes = At("Wind Chimes", -28, 0, 40, typeof(WindChimeLogic)).GetComponent<WindChimeLogic>();
        // Each chime box is a small trigger whose tag names its pitch, with its own chime sound;
        // the three sit 3 units apart at z 40.
        GameObject Chime(string pitch, float x)
        {
            var box = At("Chime Box " + pitch, x, 1.5f, 40, typeof(WindChime), typeof(ChimeAudio));
            Box(box, 1.5f, 2, 1.5f, true, "Chime Box " + pitch);
            Sound(box, "chime " + pitch);
            return box;
        }
        chimes.chimeBoxHigh = Chime("High", -25);
        chimes.chimeBoxMed = Chime("Med", -28);
        chimes.chimeBoxLow = Chime("Low", -31);
        var chimeFly = Butterfly(At("Chime Butterfly", -30, 2, 20, typeof(ChimeButterflyAI)), "Chime Butterfly").GetComponent<ChimeButterflyAI>();
        chimeFly.chimeButterflyWaypoint = At("Chime Butterfly Waypoint", -28, 2.5f, 42).transform;
        chimeFly.windChimeLogic = chimes.gameObject;
        chimeFly.hideWaypoint = At("Chime Hide Waypoint", -50, 2, 30).transform;
        chimeFly.hideTrigger = hide;
        // The maze butterfly isn't made from the prefab, so Butterfly adds a ButterflyBeingCaught
        // to it.
        Butterfly(At("Maze Butterfly", 40, 1.5f, 80, typeof(ButterflyAI)), "Maze Butterfly");

        // Islands, the ocean floor and the bounds of the map.
        var ruin = At("Ruin Island", 80, 0, 100);
        Box(ruin, 20, 10, 20, false, "Island");
        Box(At("Ruin Island Waters", 80, 0, 100), 80, 20, 80, true, "RuinIsland");
        var deadTree = At("Dead Tree Island", -90, 0, 180);
        Box(deadTree, 20, 10, 20, false, "Island");
        Box(At("Dead Tree Island Waters", -90, 0, 180), 240, 20, 240, true, "DeadTreeIsland");
        Box(At("Rock", 0, 0, 110), 10, 10, 4, false, "Island");
        Box(At("Shallows", -10, -0.8f, -30), 10, 1, 10, false, "OceanFloor");
        // The exit trigger spans x -200 to 200 and z -100 to 300 around the start, centred on
        // MapBounds; the crash test leaves it at x 200.
        Box(At("Map Exit", 0, 0, 100), 400, 30, 400, true, "ExitTrigger");
        At("MapBounds", 0, 0, 100);
        // A trigger 20 units below the water; the crash test drops the boat into it and expects it
        // back at BoatStart.
        Box(At("Under Ocean", 0, -20, 100), 400, 2, 400, true, "Under Ocean");
        islandSounds.ruinIsland = ruin.transform;
        islandSounds.treeIsland = deadTree.transform;
        Box(At("Bad Ending Trigger", 0, 0, -40, typeof(BadEndingTrigger)), 30, 10, 30);

        // The endings: the big fly, and the sister and her fly.
        var light = At("Directional Light", 0, 50, 0);
        var bigFly = At("Big Fly", 0, 5, -60, typeof(AudioSource), typeof(BigFly));
        bigFly.GetComponent<AudioSource>().clip = Clip("big fly", 20);
        var big = bigFly.GetComponent<BigFly>();
        big.directionalLight = light;
        big.camera = camera;
        // Both cloud slots get the same single clouds object.
        big.cloud1 = big.cloud2 = clouds;
        bigFly.SetActive(false);
        var sisterFly = At("Sister Fly", 0, 6, 250, typeof(AudioSource), typeof(SisterFly));
        sisterFly.GetComponent<AudioSource>().clip = Clip("sister fly", 20);
        var flight = sisterFly.GetComponent<SisterFly>();
        // The first six sister fly waypoints are at height 6 and the last two at 40; waypoint 5,
        // at (20, 150), is also the sister's tower waypoint.
        flight.waypoints = new[] { (0f, 240f), (0, 220), (10, 200), (20, 180), (20, 160), (20, 150), (20, 120), (20, 80) }
            .Select((p, i) => At("Sister Fly Waypoint " + i, p.Item1, i < 6 ? 6 : 40, p.Item2).transform).ToArray();
        flight.sister = sister;
        flight.slowDownRate = 0.1f;
        var sisterScript = sister.GetComponent<Sister>();
        sisterScript.sisterButterfly = sisterFly;
        sisterScript.towerWaypoint = flight.waypoints[5];
        sisterScript.sisterStareLoc = At("Sister Stare Spot", 20, 1, 145).transform;
        sisterFly.SetActive(false);
        sister.SetActive(false);
        var level = Make("LevelManager", Vector3.zero, typeof(LevelManager)).GetComponent<LevelManager>();
        level.bigFly = bigFly;
        level.sisterFly = sisterFly;

        // The screen: count, stickers, journal and the white fade.
        var canvas = Make("Canvas", Vector3.zero, typeof(AddSticker), typeof(PlayerManagement));
        var stickers = canvas.GetComponent<AddSticker>();
        // Stickers start fully transparent; Status counts one as earned only once its alpha
        // reaches 1.
        Image Sticker(string name)
        {
            var image = Child(canvas, name, Vector3.zero, typeof(Image)).GetComponent<Image>();
            image.color = new Color(1, 1, 1, 0);
            return image;
        }
        stickers.treeFlySticker = Sticker("Tree Sticker");
        stickers.chimeFlySticker = Sticker("Chime Sticker");
        stickers.mazeFlySticker = Sticker("Maze Sticker");
        stickers.waypointFlySticker = Sticker("Waypoint Sticker");
        var player = canvas.GetComponent<PlayerManagement>();
        player.butterflies = Child(canvas, "Butterflies Text", Vector3.zero, typeof(Text)).GetComponent<Text>();
        player.journal = Child(canvas, "Journal", Vector3.zero, typeof(Image));
        player.journal.SetActive(false);
        player.girlyAnimator = animator;
        Child(canvas, "White Screen", Vector3.zero, typeof(Image), typeof(WhiteScreenFade)).GetComponent<WhiteScreenFade>().camera = camera;
        // These names are the words Program accepts after "click" in this scene.
        Buttons["fullscreen"] = player.FullScreen;
        Buttons["snapback"] = orbit.ToggleSnapBack;
        Buttons["invert"] = orbit.ToggleInvertCamera;
        Buttons["credits"] = level.MenuLoadCall;

        // Sounds and scenery along the way.
        var boatSound = Make("Boat Sound", Vector3.zero, typeof(BoatSounds));
        boatSound.GetComponent<BoatSounds>().boat = boat;
        Sound(boatSound, "boat hull", 3600);
        var hum = Make("Scoot Hum", Vector3.zero, typeof(ScootHum));
        Sound(hum, "scooter hum", 3600);
        hum.GetComponent<ScootHum>().boat = movement;
        var gulls = At("Seagulls", 0, 0, 20, typeof(PlaySoundOnEnter));
        Box(gulls, 10, 6, 2);
        Sound(gulls, "seagulls");
        At("Buoy 1", 6, 0, 25, typeof(Bouy));
        At("Buoy 2", -6, 0, 25, typeof(Bouy));
        var viking = At("Viking Ship", 50, 0, 50, typeof(Renderer), typeof(VikingVanish));
        Box(viking, 20, 10, 20);
        viking.GetComponent<VikingVanish>().positionToMoveTo = BoatStart + new Vector3(150, 0, 50);
        Box(At("Fish", 3, -0.5f, 20, typeof(ParticleSystem), typeof(FishColliders)), 4, 2, 4);
        At("Water Sparkles", 0, 0, 0, typeof(Renderer), typeof(SortInFront));
        Make("Debug Label", Vector3.zero, typeof(DummyScript));
    }

    // A butterfly with its catch sound, trigger box and a flapping body with two wings.
    static GameObject Butterfly(GameObject fly, string tag)
    {
        fly.tag = tag;
        Box(fly, 0.5f, 0.5f, 0.5f);
        Sound(fly, "caught");
        var body = Child(fly, "Body", Vector3.zero, typeof(Animator));
        var caught = fly.GetComponent<ButterflyBeingCaught>() ?? fly.AddComponent<ButterflyBeingCaught>();
        caught.normalButter = tag == "Butterfly";
        caught.color = new Color(1, 0.6f, 0.2f);
        caught.wing1 = Child(body, "Wing 1", Vector3.zero, typeof(Renderer));
        caught.wing2 = Child(body, "Wing 2", Vector3.zero, typeof(Renderer));
        return fly;
    }

    // The prototype: arrow keys move the boat, the catch buttons raise the girl's nets.
    static void Prototype()
    {
        var boat = Make("Boat", Vector3.zero, typeof(Rigidbody), typeof(PlayerControl));
        var girl = Child(boat, "Girly", new Vector3(0, 0.5f, 0), typeof(Animator));
        girl.GetComponent<Animator>().table = new[]
        {
            ("holdingBothTriggers", "Net Above Head"), ("holdingLeftTrigger", "Net Left"), ("holdingRightTrigger", "Net Right"), ("isBalancing", "Balancing"),
        };
        var control = girl.AddComponent<PlayerController>();
        control.leftNet = Child(girl, "Left Net", new Vector3(-1, 1, 0));
        control.rightNet = Child(girl, "Right Net", new Vector3(1, 1, 0));
        control.aboveNet = Child(girl, "Above Net", new Vector3(0, 2, 0));
    }

    /// <summary>
    /// The credits text scrolls toward (0, 800) with a timeScroll of 20; the labels and the song
    /// start inactive. Replay loads the Controls scene through QuickMainSwitch rather than going
    /// straight to Main2.
    /// </summary>
    static void Credits()
    {
        var credits = Make("Credits Text", Vector3.zero, typeof(RectTransform), typeof(Credits)).GetComponent<Credits>();
        credits.targetPosition = new Vector2(0, 800);
        credits.timeScroll = 20;
        credits.text = Make("Button Labels", Vector3.zero, typeof(Text));
        credits.text.SetActive(false);
        credits.song = Make("Song", Vector3.zero);
        Sound(credits.song, "song", 180);
        credits.song.SetActive(false);
        Make("Buttons", Vector3.zero, typeof(Image), typeof(ReplayQuitAtEnd));
        var level = Make("LevelManager", Vector3.zero, typeof(LevelManager)).GetComponent<LevelManager>();
        Buttons["replay"] = () => level.QuickMainSwitch("Controls");
        Buttons["quit"] = level.QuitGame;
    }
}
