/*
 * Play tests of the scenery: ambient and boat sounds that follow the boat's position and speed,
 * bobbing buoys, a single fish leap, a rare viking ship and the cursor's auto-hide. Each test
 * places the boat with Drive, then reads volumes, positions, recorded sounds or flags after set
 * runs.
 */
using UnityEngine;
using Xunit;
using static World;

public class SceneryTests
{
    [Fact]
    public void OceanLastsThroughLoadsAndSoundsFollowTheBoat()
    {
        Play("Disclaimer");
        var ocean = Get<AudioSource>("OceanSounds");
        Engine.Run(5);
        Assert.Equal("Controls", Scene);
        Hold("Start");
        Engine.Run(1);
        Release("Start");
        Assert.Equal("Main2", Scene);
        // The same instance is found after two scene loads, so the ocean source carries over
        // rather than being made again.
        Assert.Same(ocean, Get<AudioSource>("OceanSounds"));
        Engine.Run(20);
        // Near the start the volume settles at 0.1 after 20 s.
        Assert.InRange(ocean.volume, 0.1f, 0.1001f);

        Drive(At(50, 0, 100), Vector3.zero);
        Engine.Run(0.1f);
        // At this spot the expected volume is 0.1 - 0.05 / 30 × 20 ≈ 0.0667.
        Assert.Equal(0.1f - 0.05f / 30 * 20, ocean.volume, 4);

        Engine.sounds.Clear();
        // The gulls sound within 0.5 s, and their object is gone by 1.1 s.
        Drive(At(0, 0, 20), Vector3.zero);
        Engine.Run(0.5f);
        Assert.Contains("Seagulls: seagulls", Engine.sounds);
        Assert.NotNull(Find("Seagulls"));
        Engine.Run(0.6f);
        Assert.Null(Find("Seagulls"));

        Drive(At(0, 0, 0), Vector3.zero);
        var hum = Get<AudioSource>("Scoot Hum");
        Hold("Vertical");
        Engine.Run(5);
        // Boat Sound volume tracks speed / 120. The hum stays silent here and rises only after the
        // move to the far spot.
        Assert.Equal(Boat.velocity.magnitude / 120, Get<AudioSource>("Boat Sound").volume, 2);
        Assert.Equal(0, hum.volume);
        Drive(At(0, 0, -200), Boat.velocity);
        Engine.Run(10);
        Assert.True(hum.volume > 0);
        Release("Vertical");
        float loud = hum.volume;
        // After Vertical is released, the hum gets quieter within 3 s.
        Engine.Run(3);
        Assert.True(hum.volume < loud);

        Engine.sounds.Clear();
        Engine.Run(2);
        // The second sound, asked for right after the first, is not played, so only girly 3 is
        // recorded.
        GirlySounds.Instance.PlaySound(3, 1);
        GirlySounds.Instance.PlaySound(4, 1);
        Assert.Equal(new[] { "GirlySounds: girly 3" }, Engine.sounds);
    }

    [Fact]
    public void BuoysBobFishLeapOnceAndTheLabelShowsTheSpeed()
    {
        Play("Main2");
        var buoy = Find("Buoy 1").transform;
        float y = buoy.position.y;
        Engine.Run(0.5f);
        // The buoy moves within 0.5 s, and the label starts at zero velocity.
        Assert.NotEqual(y, buoy.position.y);
        Assert.Equal("Front", Get<Renderer>("Water Sparkles").sortingLayerName);
        Assert.Equal("Boat Velocity = (0.00, 0.00, 0.00)", GUILayout.labels[0]);

        var fish = Get<ParticleSystem>("Fish");
        Assert.False(fish.isPlaying);
        // The fish start playing once the boat arrives, but with emission already off, so they
        // leap only once.
        Drive(At(3, 0, 20), Vector3.zero);
        Engine.Run(0.1f);
        Assert.True(fish.isPlaying);
        Assert.True(fish.particleCount > 0);
        Assert.False(fish.enableEmission);
    }

    [Fact]
    public void RareVikingShipGlidesOffAndFadesWhenTheBoatPasses()
    {
        int seed = 0;
        // Seeds are tried from 0 upward until a run spawns the ship; nothing bounds the loop.
        for (Random.InitState(seed); ; Random.InitState(++seed))
        {
            Play("Main2");
            if (Find("Viking Ship") != null) break;
        }
        var ship = Find("Viking Ship");
        Vector3 from = ship.transform.position;
        Drive(At(50, 0, 50), Vector3.zero);
        Engine.Run(2.5f);
        // As the boat passes, the ship drifts toward larger x and is under half alpha at 2.5 s. It
        // is inactive by 8 s.
        Assert.True(ship.transform.position.x > from.x);
        Assert.True(ship.GetComponent<Renderer>().material.color.a < 0.5f);
        Engine.Run(5.5f);
        Assert.False(ship.activeSelf);
    }

    [Fact]
    public void CursorHidesAtStartShowsOnMovementAndHidesWhenStill()
    {
        Play("Disclaimer");
        Assert.False(Cursor.visible);
        Input.mousePosition = new Vector3(10, 10, 0);
        Engine.Frame();
        Assert.True(Cursor.visible);
        // The cursor shows on movement and hides after between 3.4 and 3.6 s of stillness.
        Engine.Run(3.4f);
        Assert.True(Cursor.visible);
        Engine.Run(0.2f);
        Assert.False(Cursor.visible);
    }
}
