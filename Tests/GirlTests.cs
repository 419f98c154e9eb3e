/*
 * Play tests of the girl character: her idle face and body textures, voice lines and IK weights,
 * the bad ending brought by yawns after a hundred catches, and the saved flag that blocks it. They
 * also cover the sister fly's pick-up and the Prototype scene's direct controls. Each test loads a
 * scene, moves the boat and inputs through the World helpers, and reads back animator flags,
 * textures, object states and recorded sounds.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;

public class GirlTests
{
    [Fact]
    public void SheBlinksLooksAroundYawnsAndHerIKFollowsTheStick()
    {
        Play("Main2");
        FreeBoat();
        var catching = Get<Catching>("Girly");
        var body = Get<Blinking>("Girly").bodyMaterial;
        Engine.sounds.Clear();
        // Each sample joins state, face texture, body texture and isIdle3 as
        // "state/face/body/flag", so each Contains check can find its event anywhere in the 95 s.
        // "/yawn/" matches a texture slot and "/True" matches the flag.
        var seen = Watch(95, () => Girl.state + "/" + catching.faceMaterial.GetTexture("_MainTex").name + "/" + body.GetTexture("_MainTex").name + "/" + Girl.GetBool("isIdle3"));
        Assert.Contains(seen, s => s.StartsWith("Idle/blink"));
        Assert.Contains(seen, s => s.EndsWith("/True"));
        Assert.Contains(seen, s => s.Contains("/yawn/"));
        Assert.Contains(seen, s => s.Contains("/body blink/"));
        // Either of two voice lines passes.
        Assert.Contains(Engine.sounds, s => s == "GirlySounds: girly 5" || s == "GirlySounds: girly 6");

        var ik = Get<IKControl>("Girly");
        // With IK on, the look-at and right-hand position weights are 1. Turning ikActive off must
        // drop the look-at and right-hand rotation weights to 0 by the next frame.
        Assert.Equal(1, Girl.lookAtWeight);
        Assert.Equal(1, Girl.ikPositionWeights[AvatarIKGoal.RightHand]);
        ik.ikActive = false;
        Engine.Frame();
        Assert.Equal(0, Girl.lookAtWeight);
        Assert.Equal(0, Girl.ikRotationWeights[AvatarIKGoal.RightHand]);
        // Two seconds of Horizontal put Look Target at x 0.5 to 1 and y 5 to 5.25.
        Hold("Horizontal");
        Engine.Run(2);
        Assert.InRange(Find("Look Target").transform.localPosition.x, 0.5f, 1);
        Assert.InRange(Find("Look Target").transform.localPosition.y, 5, 5.25f);

        Release("Horizontal");
        // Activating the sister must bring the crash face within 30 s, and it is still shown 0.1 s
        // later.
        catching.sister.SetActive(true);
        Assert.True(RunUntil(30, () => catching.faceMaterial.GetTexture("_MainTex").name == "crash"));
        Engine.Run(0.1f);
        Assert.Equal("crash", catching.faceMaterial.GetTexture("_MainTex").name);
    }

    [Fact]
    public void TwoYawnsInTheTriggerWithAHundredCaughtBringTheBigFlyOnce()
    {
        Play("Main2");
        FreeBoat();
        // Both bad-ending tests park the boat at this same spot before the yawns.
        Drive(At(0, 0, -40), Vector3.zero);
        var prefab = Get<ButterFlySpawner>("Butterfly Spawner 1").butterflyToSpawn;
        // A hundred copies of spawner 1's prefab all go to Net, so one swing catches at least 100.
        for (int i = 0; i < 100; i++) Object.Instantiate(prefab).transform.position = Net;
        Hold("RightCatch");
        Engine.Run(0.3f);
        Release("RightCatch");
        Engine.Run(1.5f);
        Assert.True(int.Parse(Get<Text>("Butterflies Text").text) >= 100);
        // Up to 260 s is allowed for the two yawns that bring the Big Fly.
        Assert.True(RunUntil(260, () => Find("Big Fly") != null));
        // GetInt falls back to 1 when the key is missing, so 0 shows that BadEnding was written as
        // 0.
        Assert.Equal(0, PlayerPrefs.GetInt("BadEnding", 1));
        Engine.Frame();
        Assert.True(Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled);
        // Over the next 7 s the light turns, ambient intensity drops below 0.5 and the fly rises.
        // Credits follow within 5 s more.
        float flyY = Find("Big Fly").transform.position.y;
        Engine.Run(7);
        Assert.NotEqual(Quaternion.identity.eulerAngles, Find("Directional Light").transform.eulerAngles);
        Assert.True(RenderSettings.ambientIntensity < 0.5f);
        Assert.True(Find("Big Fly").transform.position.y > flyY);
        Assert.True(RunUntil(5, () => Scene == "Credits"));
    }

    [Fact]
    public void ASavedBadEndingNeverComesBack()
    {
        foreach (var saved in new[] { false, true })
        {
            // A new temp file for each pass keeps the first pass's writes from reaching the
            // second.
            string prefs = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".prefs");
            if (saved) File.WriteAllText(prefs, "BadEnding=0");
            Play("Main2", prefs);
            Drive(At(0, 0, -40), Vector3.zero);
            // Setting the count to 100 and calling UpYawn twice skips the waiting. The Big Fly
            // must appear only when nothing was saved.
            LevelManager.Instance.butterfliesCaught = 100;
            BadEndingTrigger.Instance.UpYawn();
            BadEndingTrigger.Instance.UpYawn();
            Engine.Run(0.1f);
            Assert.Equal(!saved, Find("Big Fly") != null);
        }
    }

    [Fact]
    public void SisterFlyWaitsForTheSisterAndCarriesHerOff()
    {
        Play("Main2");
        var flyObject = LevelManager.Instance.sisterFly;
        flyObject.SetActive(true);
        var fly = flyObject.GetComponent<SisterFly>();
        var sister = fly.sister.GetComponent<Sister>();
        // One frame lets the fly start, so its first speed can be read as the fast one.
        Engine.Frame();
        float fast = fly.moveSpeed;
        // By the time it heads for waypoints[5] it has slowed down, and it then holds still for a
        // full second.
        Assert.True(RunUntil(30, () => fly.flyToLocation == fly.waypoints[5].position));
        Assert.True(fly.moveSpeed < fast);
        Vector3 waiting = fly.transform.position;
        Engine.Run(1);
        Assert.Equal(waiting, fly.transform.position);
        // Once the sister has moved, she sits exactly at the fly's position.
        Assert.True(RunUntil(10, () => sister.hasMoved));
        Assert.Equal(fly.transform.position, sister.transform.position);
        Assert.True(RunUntil(30, () => !flyObject.activeSelf));
        // activeInHierarchy is false when she or any parent is inactive, so this passes whether
        // she was hidden herself or carried under the fly.
        Assert.False(sister.gameObject.activeInHierarchy);
    }

    [Fact]
    public void PrototypeControlsMoveTheObjectAndRaiseTheNets()
    {
        Play("Prototype");
        var mover = Boat.transform;
        var animator = Girl;
        var control = Get<PlayerController>("Girly");
        Hold("RightArrow");
        Engine.Run(0.5f);
        Release("RightArrow");
        Hold("UpArrow");
        Engine.Run(0.5f);
        Release("UpArrow");
        // Half a second of RightArrow gives 150 degrees of yaw. Forward at that yaw is about (0.5,
        // 0, -0.87), which is why 9 units of travel end with x > 0 and z < 0.
        Assert.Equal(150, mover.eulerAngles.y, 1);
        Assert.Equal(9, mover.position.magnitude, 2);
        Assert.True(mover.position.x > 0 && mover.position.z < 0);

        Hold("LeftCatch");
        Engine.Frame();
        // LeftCatch shows the left net and sets holdingLeftTrigger on the next frame.
        Assert.True(control.leftNet.activeSelf && animator.GetBool("holdingLeftTrigger"));
        Hold("RightCatch");
        Engine.Frame();
        Engine.Frame();
        // With both catches held, two frames later only the above net shows.
        Assert.True(control.aboveNet.activeSelf);
        Assert.False(control.leftNet.activeSelf || control.rightNet.activeSelf);
        Release("LeftCatch");
        Release("RightCatch");
        Engine.Run(0.1f);
        // Releasing both hides all three nets within 0.1 s.
        Assert.False(control.leftNet.activeSelf || control.rightNet.activeSelf || control.aboveNet.activeSelf);

        // A speed of about 3.2 (2 on x and 2.5 on z) sets isBalancing after one frame.
        Boat.velocity = new Vector3(2, 0, 2.5f);
        Engine.Frame();
        Assert.True(animator.GetBool("isBalancing"));
        // The crash enter and exit methods are called directly and only set and clear isCrashing.
        control.CrashAnimationEnter();
        Assert.True(animator.GetBool("isCrashing"));
        control.CrashAnimationExit();
        Assert.False(animator.GetBool("isCrashing"));
    }
}
