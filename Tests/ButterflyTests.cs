/*
 * Play-level tests of catching, spawning, wandering and the special butterflies. Each test loads a
 * scene or builds a bare one, moves the boat with Drive, places objects and holds or releases
 * named inputs. It then runs the engine for set spans before checking scene objects, recorded
 * sound names and UI text. Engine.sounds is cleared before an action so that later Contains checks
 * see only the sounds that action caused. Run spans are picked so a check lands just before or
 * just after a timed effect, and RunUntil gives a slower effect an upper bound instead of an exact
 * time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;

public class ButterflyTests
{
    [Fact]
    public void NetCatchesAButterflyOnceAndCountsIt()
    {
        Play("Main2");
        // Away from the spawner, so no other butterfly comes into the net.
        Drive(At(0, 0, -20), Vector3.zero);
        FreeBoat();
        var fly = Find("Butterfly");
        // Placing the butterfly at Net before RightCatch is held lets that one swing reach it
        // without any steering.
        fly.transform.position = Net;
        Engine.sounds.Clear();
        Hold("RightCatch");
        Engine.Run(0.3f);
        Assert.Equal("Net Right", Girl.state);
        Assert.Contains(Engine.sounds, s => s.StartsWith("NetSounds: net"));
        Assert.Contains("Butterfly: caught", Engine.sounds);
        // Within 0.3 s of the swing, the caught butterfly must have its collider off and a scale
        // under 0.1, while the object itself still exists.
        Assert.False(fly.GetComponent<BoxCollider>().enabled);
        Assert.True(fly.transform.localScale.x < 0.1f);
        Release("RightCatch");
        Engine.Run(0.2f);
        // A second swing with the other net follows. The butterfly is still present 0.4 s after
        // the first release and gone by 0.9 s.
        Press("LeftCatch");
        Engine.Run(0.2f);
        // fly is kept as a plain reference, and the == operator treats a destroyed object as null,
        // which is how the test sees its removal.
        Assert.False(fly == null);
        Engine.Run(0.5f);
        Assert.True(fly == null);
        // The counter reads 1 even though a second swing came after the catch.
        Assert.Equal("1", Get<Text>("Butterflies Text").text);
    }

    [Fact]
    public void OnlyTheFourthSpecialCatchEndsTheGameWell()
    {
        Play("Main2");
        FreeBoat();
        Engine.sounds.Clear();
        // All three special butterflies go into the net together, so one swing catches them at
        // once.
        foreach (var name in new[] { "Tree", "Chime", "Waypoint" }) Find(name + " Butterfly").transform.position = Net;
        Hold("RightCatch");
        Engine.Run(0.3f);
        Release("RightCatch");
        Engine.Run(2);
        // Any of the three voice lines passes, because the test does not fix which one plays.
        Assert.Contains(Engine.sounds, s => new[] { 20, 21, 22 }.Any(n => s == "GirlySounds: girly " + n));
        // After three special catches the Waypoint sticker is filled in, but the Maze one is not
        // and no Sister Fly is found, so three catches are not enough.
        Assert.Equal(1, Get<Image>("Waypoint Sticker").color.a);
        Assert.Equal(0, Get<Image>("Maze Sticker").color.a);
        Assert.Null(Find("Sister Fly"));

        Find("Maze Butterfly").transform.position = Net;
        Hold("RightCatch");
        Engine.Run(0.3f);
        Release("RightCatch");
        // The fourth catch fills the last sticker and brings the Sister Fly at once, before any
        // further Run.
        Assert.Equal(1, Get<Image>("Maze Sticker").color.a);
        Assert.NotNull(Find("Sister Fly"));
        // At 50 s the volume is between 0.7 and 0.8. At 101 s bloom is on with a threshold under
        // 0.5, and Credits must load within the next 20 s.
        Engine.Run(50);
        Assert.InRange(AudioListener.volume, 0.7f, 0.8f);
        Engine.Run(51);
        var bloom = Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.Bloom>();
        Assert.True(bloom.enabled);
        Assert.True(bloom.bloomThreshold < 0.5f);
        Assert.True(RunUntil(20, () => Scene == "Credits"));
    }

    [Fact]
    public void SpawnersShareTheTotalHideFarGroupsAndSwitchOffWhenEmpty()
    {
        Play("Main2");
        var near = Get<ButterFlySpawner>("Butterfly Spawner 1");
        var far = Get<ButterFlySpawner>("Butterfly Spawner 2");
        // The spawners are named 1 to 21. Each must get between 5 and 14 butterflies, and together
        // more than 100.
        var all = Enumerable.Range(1, 21).Select(i => Get<ButterFlySpawner>("Butterfly Spawner " + i)).ToList();
        Assert.All(all, s => Assert.InRange(s.maxSpawn, 5, 14));
        Assert.True(all.Sum(s => s.maxSpawn) > 100);
        // Find gives null for an inactive or destroyed object, so this shows only that the logic
        // object no longer counts as active.
        Assert.Null(Find("Butterfly Spawner Logic"));
        // Every butterfly the near spawner is allowed must be active within 20 units of it.
        Assert.Equal(near.maxSpawn, near.butterflyArray.Count(b => b.activeSelf && Vector3.Distance(b.transform.position, near.transform.position) < 20));
        // The far group is hidden: inactive, with no DoAction invoke pending.
        Assert.All(far.butterflyArray, b => Assert.False(b.activeSelf || b.GetComponent<ButterflyAI>().IsInvoking("DoAction")));

        // Bringing the boat to the far spawner wakes its whole group within 0.3 s.
        Drive(far.transform.position, Vector3.zero);
        Engine.Run(0.3f);
        Assert.All(far.butterflyArray, b => Assert.True(b.activeSelf && b.GetComponent<ButterflyAI>().IsInvoking("DoAction")));

        Drive(At(0, 0, 0), Vector3.zero);
        // With the boat back and every butterfly of the near spawner destroyed, the spawner turns
        // itself off within 0.3 s.
        foreach (var b in near.butterflyArray) Object.Destroy(b);
        Engine.Run(0.3f);
        Assert.False(near.gameObject.activeSelf);
    }

    [Fact]
    public void SmallTotalsGiveTheRemainderToOneSpawnerAndNoneToTheRest()
    {
        // Reset and Scenes.Make build a bare scene in place of Play, so the total and the spawner
        // list can be set before the engine runs at all.
        Engine.Reset();
        Scenes.Make("Boat", Vector3.zero, typeof(Rigidbody));
        Scenes.Make("Girly", Vector3.zero);
        var prefab = Engine.Prefab(Fly(typeof(ButterflyAI), Vector3.zero, "Butterfly"));
        var logic = Scenes.Make("Logic", Vector3.zero, typeof(ButterflySpawnerLogic)).GetComponent<ButterflySpawnerLogic>();
        // With 7 to share among three spawners, the checks allow only 5+2+0 or 6+1+0: the first
        // takes 5 or 6, the second the remainder, the third nothing.
        logic.totalButterfliesRemaining = 7;
        logic.butterflySpawnerArray = Enumerable.Range(0, 3).Select(i => Scenes.Make("Spawner " + i, Vector3.zero, typeof(ButterFlySpawner), typeof(ButterflySpawnerDisable))).ToArray();
        foreach (var s in logic.butterflySpawnerArray.Select(s => s.GetComponent<ButterFlySpawner>()))
        {
            s.butterflyToSpawn = prefab;
            s.boatTransform = GameObject.Find("Boat").transform;
        }
        Engine.Run(0.2f);
        var counts = logic.butterflySpawnerArray.Select(s => s.GetComponent<ButterFlySpawner>().maxSpawn).ToArray();
        Assert.InRange(counts[0], 5, 6);
        Assert.Equal(7 - counts[0], counts[1]);
        Assert.Equal(0, counts[2]);
        // The spawner left with nothing is switched off, while the one left with 1 or 2 stays
        // active.
        Assert.False(logic.butterflySpawnerArray[2].activeSelf);
        Assert.True(logic.butterflySpawnerArray[1].activeSelf);
    }

    [Fact]
    public void ButterfliesWanderNearHomeAndTimidOnesFleeTheGirl()
    {
        Engine.Reset();
        Scenes.Make("Boat", Vector3.zero, typeof(Rigidbody));
        var girl = Scenes.Make("Girly", new Vector3(100, 0, 0));
        var calm = Fly(typeof(ButterflyAI), Vector3.zero, "Butterfly");
        // Both flies use ButterflyAI. The timid one is the Untagged one placed at x = 50.
        var timid = Fly(typeof(ButterflyAI), new Vector3(50, 0, 0), "Untagged").GetComponent<ButterflyAI>();
        // Over 30 s the calm fly must move more than 0.3 from its spawn point but never reach 3.
        var reach = Watch(30, () => calm.transform.position.magnitude);
        Assert.True(reach.Max() > 0.3f);
        Assert.True(reach.Max() < 3);

        // The girl at x = 53 is 3 units from the timid fly, down from 50. Within 0.2 s it must be
        // afraid and moving at speedFear.
        girl.transform.position = new Vector3(53, 0, 0);
        Engine.Run(0.2f);
        Assert.True(timid.feared);
        Assert.Equal(timid.speedFear, timid.moveSpeed);
        // Moving her back to x = 100 calms the fly, and it heads for its spawn location again.
        girl.transform.position = new Vector3(100, 0, 0);
        Engine.Run(0.2f);
        Assert.False(timid.feared);
        Assert.Equal(timid.spawnLocation, timid.flyToLocation);
    }

    [Fact]
    public void FastBoatShakesTheTreeAndSendsItsButterflyToTheWaypoint()
    {
        Play("Main2");
        FreeBoat();
        var tree = Find("Big Tree").transform;
        var fly = Get<TreeButterflyAI>("Tree Butterfly");
        Vector3 treeAt = tree.position, waypoint = fly.treeButterflyWaypoint.position;
        Engine.sounds.Clear();
        // Passing with a speed of 10 along z must, within 0.3 s, rustle the tree and send its
        // butterfly off at 2.5 times speedNormal.
        Drive(At(0, 0, 51.5f), new Vector3(0, 0, 10));
        Engine.Run(0.3f);
        Assert.Contains("Big Tree: tree rustle", Engine.sounds);
        Assert.Equal(fly.speedNormal * 2.5f, fly.moveSpeed, 5);
        Engine.Run(2);
        // Two seconds later the tree is still tilted by 1.5 degrees on x and z, while its position
        // has not changed.
        Assert.Equal(1.5f, tree.localEulerAngles.x, 2);
        Assert.Equal(1.5f, tree.localEulerAngles.z, 2);
        Assert.Equal(treeAt, tree.position);
        // The waypoint becomes the fly's new spawnLocation within 15 s. Three seconds later the
        // fly is wandering within 3 units of it.
        Assert.True(RunUntil(15, () => fly.spawnLocation == waypoint));
        Engine.Run(3);
        // Wandering now: at its normal speed, or paused.
        Assert.True(fly.moveSpeed <= fly.speedNormal);
        Assert.True(Vector3.Distance(fly.transform.position, waypoint) < 3);
    }

    [Fact]
    public void ChimeButterflyHidesThenAnswersTheThreeChimes()
    {
        Play("Main2");
        FreeBoat();
        var fly = Get<ChimeButterflyAI>("Chime Butterfly");
        // Coming near removes the hide trigger within 0.1 s, and the fly makes hideWaypoint its
        // home within 15 s.
        Drive(At(-30, 0, 10), Vector3.zero);
        Engine.Run(0.1f);
        Assert.Null(Find("Chime Hide Trigger"));
        Assert.True(RunUntil(15, () => fly.spawnLocation == fly.hideWaypoint.position));

        var chimes = Get<WindChimeLogic>("Wind Chimes");
        Engine.sounds.Clear();
        Drive(At(-28, 0, 40), Vector3.zero);
        // One swing at the chimes must set hitAll and sound the high chime.
        Hold("RightCatch");
        Engine.Run(0.2f);
        Release("RightCatch");
        Assert.True(chimes.hitAll);
        Assert.Contains("Chime Box High: chime High", Engine.sounds);
        // Once the boat leaves, the chimes are removed within 15 s and the fly's home moves to
        // chimeButterflyWaypoint. It is within 2 units of that point 3 s later.
        Drive(At(0, 0, 0), Vector3.zero);
        Assert.True(RunUntil(15, () => Find("Wind Chimes") == null));
        Assert.Equal(fly.chimeButterflyWaypoint.position, fly.spawnLocation);
        Engine.Run(3);
        Assert.True(Vector3.Distance(fly.transform.position, fly.chimeButterflyWaypoint.position) < 2);
    }

    [Fact]
    public void RaceRunsBackwardsWhenTheBoatHeadsUpAndTheSightTriggerTurnsIt()
    {
        Play("Main2");
        FreeBoat();
        var racer = Get<WaypointAI>("Waypoint Butterfly");
        // Heading up z at speed 8 removes the race start within 0.5 s and sends the racer to
        // waypoints[129], with the counter going down to 127.
        Drive(At(0, 0, 25), new Vector3(0, 0, 8));
        Engine.Run(0.5f);
        Assert.Null(Find("Butterfly Race Start"));
        Assert.Equal(racer.waypoints[129].position, racer.flyToLocation);
        Assert.True(RunUntil(10, () => racer.waypointCounter == 127));

        // The sight trigger clears flyBackwards. Reaching 0 and only then 2 means the counter is
        // rising after the turn.
        Drive(At(0, 0, 86), new Vector3(0, 0, 8));
        Engine.Run(1);
        Assert.False(Get<SightTrigger>("Sight Trigger").flyBackwards);
        Assert.True(RunUntil(5, () => racer.waypointCounter == 0));
        Assert.True(RunUntil(5, () => racer.waypointCounter == 2));
    }

    [Fact]
    public void RaceRunsForwardFromTenWhenTheBoatHeadsDown()
    {
        Play("Main2");
        FreeBoat();
        var racer = Get<WaypointAI>("Waypoint Butterfly");
        // Heading down z instead starts the race at waypoints[10], with the counter going up to
        // 12.
        Drive(At(0, 0, 35), new Vector3(0, 0, -8));
        Engine.Run(0.5f);
        Assert.Equal(racer.waypoints[10].position, racer.flyToLocation);
        Assert.True(RunUntil(10, () => racer.waypointCounter == 12));
    }

    [Fact]
    public void TrailerButterflyFliesToAndFroWithinItsBand()
    {
        // With this roll the first butterfly steps back onto its x bound exactly.
        Random.InitState(104);
        Play("Trailer");
        var fly = Find("Trailer Butterfly 1");
        // Over 20 s, x must reach at least 6 and at most -6 while staying inside 8 either way. At
        // the end, y is within 5.5 of 2 and z within 5.5 of 0.
        var xs = Watch(20, () => fly.transform.position.x).ToList();
        Assert.True(xs.Max() >= 6 && xs.Max() < 8);
        Assert.True(xs.Min() <= -6 && xs.Min() > -8);
        Assert.True(Mathf.Abs(fly.transform.position.y - 2) < 5.5f && Mathf.Abs(fly.transform.position.z) < 5.5f);
    }
}
