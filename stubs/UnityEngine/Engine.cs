// Stand-in for the Unity engine (a plain stand-in, not the engine): the frame loop that calls the
// scripts' messages, Invoke and coroutines, time, scene loading, and the calls a host makes to run it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        static float fixedTime;
        static int frameCount;

        public const float frameTime = 1 / 60f;
        public static bool quit;
        /// <summary>Sounds started since the host last cleared it: "object: clip".</summary>
        public static readonly List<string> sounds = new List<string>();

        internal class Invocation
        {
            public MonoBehaviour owner; public string method; public float due, repeat; public bool done;
            public Invocation(MonoBehaviour owner, string method, float due, float repeat) { this.owner = owner; this.method = method; this.due = due; this.repeat = repeat; }
        }

        internal class Routine
        {
            public MonoBehaviour owner; public IEnumerator body; public float wakeAt; public int frame;
        }

        /// <summary>Clears the world, time, input and the engine's settings, for a new run.</summary>
        public static void Reset()
        {
            foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) Remove(o);
            invokes.Clear(); routines.Clear(); destroyQueue.Clear(); sounds.Clear(); GUILayout.labels.Clear();
            Physics.contacts.Clear();
            Time.time = fixedTime = 0;
            pendingScene = null; quit = false;
            SceneManager.active = "";
            Input.Clear();
            AudioListener.volume = 1;
            RenderSettings.ambientIntensity = 1;
            Cursor.visible = Screen.fullScreen = true;
        }

        /// <summary>Keeps a host-made object out of the scene, as a prefab: it runs nothing and Find does not see it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds - frameTime / 2; Time.time < end && !quit;) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Input.NextFrame();
            Time.time += frameTime;
            foreach (var go in objects.ToList()) Awake(go);
            foreach (var b in Behaviours().Where(b => b.enabled && !b.started).ToList())
            {
                if (!b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Call(b, "Start");
            }
            float now = Time.time;
            while (fixedTime + Time.fixedDeltaTime <= now + 1e-4f)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameTime;
            Broadcast("Update");
            RunInvokes();
            foreach (var r in routines.Where(r => r.frame < frameCount && Time.time >= r.wakeAt - 1e-4f).ToList())
                if (routines.Contains(r)) Advance(r);
            foreach (var a in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Animator>()).ToList()) a.Tick();
            Broadcast("OnAnimatorIK", b => b.GetComponent<Animator>() != null);
            GUILayout.labels.Clear();
            Broadcast("OnGUI");
            EndOfFrame();
        }

        // Awake runs once, when an object is first active: at the next frame for what the host
        // builds, at once for what the scripts activate or copy.
        internal static void Awake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var child in go.transform.children.ToList()) Awake(child.gameObject);
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());

        static void Broadcast(string message, Func<MonoBehaviour, bool> filter = null)
        {
            foreach (var b in Behaviours().Where(b => b.started).ToList())
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && (filter == null || filter(b))) Call(b, message);
        }

        /// <summary>Sends a message with one argument to the enabled scripts of an active object.</summary>
        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.enabled && b.awoken && go.activeInHierarchy) Call(b, message, arg);
        }

        // A message method is found by name on the most derived class, public or private.
        internal static void Call(object target, string name, params object[] args)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= args.Length);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try { m.Invoke(target, args.Take(m.GetParameters().Length).ToArray()); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.due <= Time.time + 1e-4f).OrderBy(i => i.due).ToList())
            {
                while (!i.done && i.due <= Time.time + 1e-4f)
                {
                    if (i.repeat > 0) i.due += i.repeat; else i.done = true;
                    if (i.owner.destroyed) i.done = true;
                    else if (i.owner.enabled && i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
                }
            }
            invokes.RemoveAll(i => i.done);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            r.frame = frameCount;
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            // Any value other than WaitForSeconds resumes the routine at the next frame. That
            // includes a nested coroutine or WaitForEndOfFrame. Unity instead waits for the nested
            // coroutine to finish, or for the end of the frame.
            r.wakeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static void EndOfFrame()
        {
            foreach (var o in destroyQueue.ToList())
            {
                if (o is GameObject go) Remove(go);
                else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            }
            destroyQueue.Clear();
            invokes.RemoveAll(i => i.owner.destroyed);
            // Routines are dropped only when their owner is destroyed, so they keep running after
            // the object is deactivated. Unity stops a deactivated object's coroutines.
            routines.RemoveAll(r => r.owner.destroyed);
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) Remove(go);
            SceneManager.active = scene;
            SceneManager.RaiseLoaded();
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent to the removed components, unlike Unity, which
        /// calls them on destruction.
        /// </summary>
        static void Remove(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        // Copies an object with its children and components; references inside the copy point at the copy.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            void Copy(GameObject src)
            {
                // The copy keeps the original's name, unlike Unity's Instantiate, which adds
                // "(Clone)" to it.
                var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
                go.tag = src.tag;
                go.activeSelf = src.activeSelf;
                map[src] = go;
                map[src.transform] = go.transform;
                foreach (var c in src.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
                foreach (var child in src.transform.children) Copy(child.gameObject);
            }
            Copy(original);
            object Remap(object v)
            {
                if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
                if (v is Array a)
                {
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i)), i);
                    return copy;
                }
                return v is List<Transform> list ? list.Select(t => (Transform)Remap(t)).ToList() : v;
            }
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                // Every instance field is copied, private and non-serialized ones included. Lists
                // other than List<Transform>, and other reference objects, stay shared with the
                // original. Unity's Instantiate copies only serialized fields and gives the copy
                // its own lists.
                for (var t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key)));
                if (pair.Value is MonoBehaviour b) b.awoken = b.started = false;
            }
            var root = (GameObject)map[original];
            root.transform.parent = null;
            Awake(root);
            return root;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame here advances exactly frameTime. Unity measures real frame time instead.
        /// </summary>
        public static float deltaTime { get; internal set; } = Engine.frameTime;
        /// <summary>
        /// Fixed at 0.02 and read-only here, unlike Unity, where scripts may set it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        internal static string active = "";
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        /// <summary>Loads at the end of the frame: all objects but those kept by DontDestroyOnLoad go.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
    }
}
