// Helpers for the tests: they start the game's own scenes through the start, and hold input.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
    public static void Play(string scene, string prefs = null)
    {
        PlayerPrefs.path = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Scenes.Play(scene);
        Engine.Run(0.1f);
    }

    public static string Scene => SceneManager.GetActiveScene().name;
    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static Rigidbody Boat => Get<Rigidbody>("Boat");
    public static Animator Girl => Get<Animator>("Girly");
    public static Vector3 At(float x, float y, float z) => Scenes.BoatStart + new Vector3(x, y, z);
    // Where the net hitbox sits, one unit above the girl, whether it is out or not.
    public static Vector3 Net => Find("Girly").transform.position + new Vector3(0, 1, 0);

    public static void Hold(string name, float value = 1) => Input.Set(name, value);
    public static void Release(string name) => Input.Set(name, 0);
    public static void Press(string name)
    {
        Hold(name);
        Engine.Frame();
        Release(name);
    }

    /// <summary>Waits out the start, then a catch press frees the boat.</summary>
    public static void FreeBoat()
    {
        Engine.Run(5.2f);
        Press("LeftCatch");
        Engine.Run(0.2f);
    }

    public static void Drive(Vector3 at, Vector3 velocity)
    {
        Boat.transform.position = at;
        Boat.velocity = velocity;
    }

    /// <summary>Runs, keeping every value the probe took, one a frame.</summary>
    public static HashSet<T> Watch<T>(float seconds, Func<T> probe)
    {
        var seen = new HashSet<T>();
        for (float end = Time.time + seconds; Time.time < end;)
        {
            Engine.Frame();
            seen.Add(probe());
        }
        return seen;
    }

    /// <summary>Runs until the condition holds, at most the given seconds.</summary>
    public static bool RunUntil(float seconds, Func<bool> done)
    {
        for (float end = Time.time + seconds; Time.time < end && !done();) Engine.Frame();
        return done();
    }

    /// <summary>A butterfly of the given script with the flapping body it looks for.</summary>
    public static GameObject Fly(Type script, Vector3 at, string tag)
    {
        var fly = Scenes.Make("Fly", at, script);
        fly.tag = tag;
        new GameObject("Body", typeof(Animator)).transform.SetParent(fly.transform);
        return fly;
    }
}
