// Stand-in for the Unity engine (a plain stand-in, not the engine): input, screen, saved settings,
// sound, animation and the renderer's types. Nothing is drawn or heard; the host sets the input and
// reads what the scripts set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

    /// <summary>Axes, buttons and keys share one table of values that the host holds between frames.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> held = new Dictionary<string, float>();
        static Dictionary<string, float> now = new Dictionary<string, float>(), last = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static void Set(string name, float value) => held[name] = value;
        internal static void Clear() { held.Clear(); now.Clear(); last.Clear(); mousePosition = Vector3.zero; }
        internal static void NextFrame() { last = now; now = new Dictionary<string, float>(held); }

        static float Value(Dictionary<string, float> table, string name) => table.TryGetValue(name, out var v) ? v : 0;
        /// <summary>
        /// Returns the host's value as it stood at the start of the frame, with no smoothing,
        /// unlike Unity's GetAxis, which eases keyboard and joystick axes towards their target.
        /// </summary>
        public static float GetAxis(string axisName) => Value(now, axisName);
        public static bool GetButton(string buttonName) => Value(now, buttonName) != 0;
        public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && Value(last, buttonName) == 0;
        public static bool GetButtonUp(string buttonName) => !GetButton(buttonName) && Value(last, buttonName) != 0;
        public static bool GetKey(KeyCode key) => GetButton(key.ToString());
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen = true;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    /// <summary>Saved in a file of "key=value" lines; the host may point path elsewhere.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Path.GetTempPath(), "butterfly-boat-prefs.txt");
        static Dictionary<string, int> values;
        static string loadedFrom;

        static Dictionary<string, int> Values()
        {
            if (values == null || loadedFrom != path)
            {
                loadedFrom = path;
                values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue) => Values().TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values()[key] = value;
        /// <summary>
        /// Nothing reaches the file unless Save is called, unlike Unity, which also writes the
        /// preferences when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(path, Values().Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        /// <summary>
        /// Both methods draw nothing in this stub, unlike Unity, where the line shows in the Scene
        /// view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class GUI
    {
        public static Color color = Color.white;
    }

    public static class GUILayout
    {
        /// <summary>This frame's labels, for the host to read.</summary>
        public static readonly List<string> labels = new List<string>();
        public static void Label(string text) => labels.Add(text);
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = lengthSamples / (float)frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool ignoreListenerVolume;
        float level = 1;
        /// <summary>Kept within 0 to 1, as the engine keeps it.</summary>
        public float volume { get => level; set => level = Mathf.Clamp01(value); }
        float startedAt = float.NegativeInfinity;

        /// <summary>
        /// Playing ends when clip.length seconds of Time.time have passed, and pitch is ignored. In
        /// Unity a pitch of 2 ends the clip in half that time.
        /// </summary>
        public bool isPlaying => clip != null && Time.time - startedAt < clip.length;
        public void Play()
        {
            startedAt = Time.time;
            Engine.sounds.Add(gameObject.name + ": " + clip?.name);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum AvatarIKGoal { RightHand }

    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string stateName) => name == stateName;
    }

    /// <summary>
    /// No controller asset: the state is the first entry of the host's table whose bool parameter is
    /// set, else defaultState. The IK and look-at values are kept for the host to read.
    /// </summary>
    public class Animator : Behaviour
    {
        public (string parameter, string state)[] table = new (string, string)[0];
        public string defaultState = "Idle";
        public float speed = 1;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float lookAtWeight;
        public Vector3 lookAtPosition;
        public readonly Dictionary<AvatarIKGoal, float> ikPositionWeights = new Dictionary<AvatarIKGoal, float>(), ikRotationWeights = new Dictionary<AvatarIKGoal, float>();
        public readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        public readonly Dictionary<AvatarIKGoal, Quaternion> ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        string current;
        /// <summary>The state as of the animator's last update, which follows the scripts' Update each frame.</summary>
        public string state => current ?? Next();
        internal void Tick() => current = Next();
        string Next() => table.Where(e => GetBool(e.parameter)).Select(e => e.state).FirstOrDefault() ?? defaultState;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = state };

        public void SetLookAtWeight(float weight) => lookAtWeight = weight;
        public void SetLookAtPosition(Vector3 position) => lookAtPosition = position;
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => ikPositionWeights[goal] = value;
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) => ikRotationWeights[goal] = value;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) => ikPositions[goal] = position;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) => ikRotations[goal] = rotation;
    }

    /// <summary>A named placeholder.</summary>
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material() { }
        public Material(Material source)
        {
            color = source.color;
            textures = new Dictionary<string, Texture>(source.textures);
        }
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
    }

    public class Renderer : Component
    {
        Material shared = new Material();
        bool ownMaterial;
        public string sortingLayerName = "Default";
        /// <summary>This renderer's own copy of its material, made on first access.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial) { shared = new Material(shared); ownMaterial = true; }
                return shared;
            }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float time, emissionRate = 10;
        public bool enableEmission = true;
        /// <summary>Only what Emit makes: the stand-in draws and runs no particles.</summary>
        public int particleCount { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() => particleCount = 0;
        public void Emit(int count) => particleCount += count;
    }

    public enum DepthTextureMode { None, Depth }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;
        public float fieldOfView = 60;

        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>A perspective camera over Screen's size; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfHeight = p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), halfWidth = halfHeight * Screen.width / Screen.height;
            var local = new Vector3((p.x / Screen.width * 2 - 1) * halfWidth, (p.y / Screen.height * 2 - 1) * halfHeight, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public static class RenderSettings
    {
        public static float ambientIntensity = 1;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public Color color = Color.white;
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The scripts only name this namespace.</summary>
    public class EventSystem : MonoBehaviour { }
}
