/*
 * Drives the Main2 scene through the World helpers and Engine's clock, and checks what the boat,
 * the girl, the camera and the sounds do. Each test calls Play("Main2") first, so every test
 * starts from a freshly built scene and no earlier test's state carries over. Inputs are held and
 * released by name, time is advanced with Engine.Run or Frame, and RunUntil and Watch sample a
 * condition over a span of game time. Expected numbers come from the layout and tuning in
 * Scenes.Main2, such as the rock at z 110, the 400-unit map exit box and the boat's maxSpeed of
 * 14.
 */
using System.Linq;
using BoatTutorial;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static World;

public class BoatTests
{
    [Fact]
    public void BoatWaitsAtTheStartThenDrivesTurnsAndBacksUp()
    {
        Play("Main2");
        Hold("Vertical");
        // Vertical is held from the start, yet after 4.5 seconds the boat must still be at rest
        // and the girl still reading.
        Engine.Run(4.5f);
        Assert.Equal(Vector3.zero, Boat.velocity);
        Assert.True(Girl.GetBool("isPaused"));
        // Within one more second the paused flag must clear; only after that does the held
        // throttle take effect.
        Assert.True(RunUntil(1, () => !Girl.GetBool("isPaused")));
        Engine.Run(0.3f);
        // Shortly after the start the boat is still under 1 unit a second, because speed builds
        // gradually (speedIncrease 0.2).
        Assert.True(Boat.velocity.magnitude < 1);
        Engine.Run(3);
        Assert.True(Get<ParticleMotorKickup>("Kickup").fadeInPlayKickup);
        // After three seconds of throttle the forward speed has climbed into 10–14, the top of
        // that range being maxSpeed.
        Assert.InRange(Boat.velocity.z, 10, 14);
        // The engine volume follows speed / 200 + 0.1, compared to one decimal; at 12 units a
        // second that is 0.16.
        Assert.Equal(Boat.velocity.magnitude / 200 + 0.1f, Boat.GetComponent<AudioSource>().volume, 1);
        Assert.NotEqual(0, Find("Propeller").transform.localEulerAngles.z);

        Engine.sounds.Clear();
        Hold("Horizontal");
        Engine.Run(1);
        Assert.InRange(Boat.transform.eulerAngles.y, 10, 90);
        // While turning, the motor swings to a local yaw between 320 and 330 degrees.
        Assert.InRange(Find("Motor").transform.localEulerAngles.y, 320, 330);
        // A turn plays one of the girl's clips numbered 12 to 14.
        Assert.Contains(Engine.sounds, s => new[] { 12, 13, 14 }.Any(n => s == "GirlySounds: girly " + n));

        Release("Horizontal");
        Release("Vertical");
        // With throttle and steering released, LeftTrigger must drive the boat backwards, so its
        // velocity points against its forward direction.
        Hold("LeftTrigger");
        Engine.Run(4);
        Assert.True(Vector3.Dot(Boat.velocity, Boat.transform.forward) < 0);
    }

    [Fact]
    public void SubmergedHullIsLiftedAndTrianglesAreMeasured()
    {
        Play("Main2");
        // Clearing the constraints lets the boat move vertically, so BoatFloat's lift shows up as
        // upward velocity.
        Boat.constraints = RigidbodyConstraints.None;
        Engine.Run(0.1f);
        Assert.True(Boat.velocity.y > 0);

        new GameObject("Water", typeof(WaterController));
        Engine.Frame();
        // Worked values: the center is the mean of the corners, (1, -1, 4/3); the cross product of
        // the edges (3,0,0) and (0,0,4) is (0,-12,0), giving the normal (0,-1,0) and an area of
        // half of 12, that is 6.
        var triangle = new TriangleData(new Vector3(0, -1, 0), new Vector3(3, -1, 0), new Vector3(0, -1, 4));
        Assert.Equal(new Vector3(1, -1, 4 / 3f), triangle.center);
        Assert.Equal(1, triangle.distanceToSurface, 4);
        Assert.Equal(new Vector3(0, -1, 0), triangle.normal);
        Assert.Equal(6, triangle.area, 4);
    }

    [Fact]
    public void CrashesLeavingTheMapAndFallingUnderTheOcean()
    {
        Play("Main2");
        FreeBoat();
        Engine.sounds.Clear();
        // The rock's 4-unit box spans z 108 to 112, so a boat at z 105 moving at 10 units a second
        // reaches it within the 0.2 seconds watched.
        Drive(At(0, 0, 105), new Vector3(0, 0, 10));
        Assert.Contains(true, Watch(0.2f, () => Girl.GetBool("isCrashingHard")));
        Assert.Contains("GirlySounds: girly 3", Engine.sounds);
        Assert.Contains(Engine.sounds, s => s.StartsWith("ImpactSounds"));
        Assert.True(RunUntil(5, () => Boat.transform.position.z < At(0, 0, 105).z), "the island pushes the boat away");
        Assert.True(RunUntil(5, () => !Girl.GetBool("isCrashingHard")));

        var movement = Get<B_BoatMovement>("Boat");
        Boat.transform.rotation = Quaternion.Euler(0, 20, 0);
        // Heading 20 degrees from x 190, the boat soon crosses the Map Exit box's edge at x 200.
        Drive(At(190, 0, 250), Boat.transform.forward * 10);
        Hold("Vertical");
        Assert.True(RunUntil(5, () => !movement.shouldControlsWork), "the boat leaves the map");
        Assert.True(movement.shouldAccelWork);
        Assert.True(RunUntil(60, () => movement.shouldControlsWork), "the boat turns back into the map by itself");
        Release("Vertical");
        float heading = Boat.transform.eulerAngles.y;
        Hold("Horizontal");
        Engine.Run(1);
        Release("Horizontal");
        // Adding 360 before the modulo keeps the heading change positive across the wrap: 350 to
        // 15 gives 25.
        Assert.InRange((Boat.transform.eulerAngles.y - heading + 360) % 360, 10, 180);

        // Dropping the boat 20 units down puts it in the Under Ocean trigger, after which it must
        // be back at BoatStart.
        Drive(At(30, -20, 30), Vector3.zero);
        Engine.Run(0.1f);
        Assert.Equal(Scenes.BoatStart, Boat.transform.position);
    }

    [Fact]
    public void SoftCrashBetweenFiveAndSevenUnitsASecond()
    {
        Play("Main2");
        FreeBoat();
        Engine.sounds.Clear();
        // At 6.5 units a second the crash must be soft and never hard, matching the 5–7 range in
        // the test's name.
        Drive(At(0, 0, 105.5f), new Vector3(0, 0, 6.5f));
        var states = Watch(0.2f, () => Girl.state);
        Assert.Contains("Crash (Soft)", states);
        Assert.DoesNotContain("Crash (Hard)", states);
        Assert.Contains(Engine.sounds, s => s == "GirlySounds: girly 0" || s == "GirlySounds: girly 1");
    }

    [Fact]
    public void CameraFollowsOrbitsSnapsBackPullsInAndBacksOffWithSpeed()
    {
        Play("Main2");
        var rig = Find("Camera Rig").transform;
        var camera = Find("Main Camera");
        Drive(At(5, 0, 5), Vector3.zero);
        Engine.Frame();
        Assert.Equal(At(5, 0, 5).x, rig.position.x, 3);
        Assert.Equal(At(5, 0, 5).z, rig.position.z, 3);
        Assert.Equal(Boat.transform.position, Find("Boat Follower").transform.position);
        Assert.Equal(Boat.transform.position.z, Find("Ocean").transform.position.z, 3);
        // The chase view must sit 10 units behind the boat, tilted 30 degrees down.
        Assert.Equal(Boat.transform.position + Quaternion.Euler(30, 0, 0) * new Vector3(0, 0, -10), Find("Chase View").transform.position);
        Assert.Equal(DepthTextureMode.Depth, camera.GetComponent<Camera>().depthTextureMode);
        Assert.NotEqual(0, Find("Clouds").transform.eulerAngles.y);

        Hold("RightHorizontal");
        Engine.Run(1);
        Release("RightHorizontal");
        // Without snap-back the orbit holds its yaw, even after four idle seconds.
        Assert.InRange(rig.eulerAngles.y, 60, 100);
        Engine.Run(4);
        Assert.InRange(rig.eulerAngles.y, 60, 100);
        Scenes.Buttons["snapback"]();
        Press("RightHorizontal");
        Engine.Run(8);
        // After snap-back is switched on and the stick pressed once, the rig returns to within 5
        // degrees of straight ahead.
        Assert.True(rig.eulerAngles.y < 5 || rig.eulerAngles.y > 355);

        var center = Find("Camera Center Pivot").transform.position;
        // A wall tagged Island halfway between the center pivot and the secondary pivot must pull
        // the camera in to 3–5 units from the center.
        var wall = Scenes.Make("Wall", (center + Find("Camera Secondary Pivot").transform.position) / 2);
        wall.AddComponent<BoxCollider>().size = new Vector3(6, 10, 0.5f);
        wall.tag = "Island";
        Engine.Frame();
        Assert.InRange(Vector3.Distance(center, camera.transform.position), 3, 5);

        Object.Destroy(wall);
        FreeBoat();
        Hold("Vertical");
        Engine.Run(3);
        // At speed the secondary pivot rises above and moves back beyond its starting local spot
        // (0, 2, -8).
        Assert.True(Find("Camera Secondary Pivot").transform.localPosition.y > 2.5f);
        Assert.True(Find("Camera Secondary Pivot").transform.localPosition.z < -8.5f);
    }
}
