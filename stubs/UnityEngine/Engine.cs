// Stand-in for the Unity player loop: the loaded scene's objects, Unity's messages called by
// reflection each frame, Invoke, deferred Destroy, scene loading and Instantiate's deep copy.
// The host (example/, tests) drives it with Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        private static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;

        /// <summary>The stand-in scenes by name; a scene not listed here loads empty.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> { ["SchoolScene"] = SchoolScene.Build };
        /// <summary>Build order for Application.LoadLevel(index).</summary>
        public static readonly List<string> BuildOrder = new List<string> { "WelcomeScene", "LoadingScene", "HomeScene", "SchoolScene" };
        public static string SceneName = "";
        public static bool QuitRequested;
        public static int FrameCount;

        internal static void Register(GameObject g) { g.inScene = true; Objects.Add(g); }
        internal static void Unregister(GameObject g) { g.inScene = false; Objects.Remove(g); }

        /// <summary>Starts the host over: an empty world at time 0.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Objects.ToArray()) MarkDestroyed(g);
            Objects.Clear(); destroys.Clear(); invokes.Clear();
            pendingScene = null; SceneName = ""; QuitRequested = false; FrameCount = 0;
            Time.time = 0; Time.timeScale = 1;
            Input.SetFrame(new string[0], new Dictionary<string, float>());
            PlayerPrefs.DeleteAll();
            RenderSettings.skybox = null; RenderSettings.ambientLight = Color.white;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            GUI.Drawn.Clear();
            Debug.Logged.Clear();
            AudioSource.PlayedAtPoint.Clear();
            AssetBundle.Loaded.Clear();
            Screen.SetResolution(1280, 720, false);
            SceneManager.sceneLoaded = null;
        }

        internal static IEnumerable<GameObject> Tree(GameObject root, bool includeInactive)
        {
            if (!includeInactive && !root.activeInHierarchy) yield break;
            yield return root;
            foreach (Transform c in root.transform.children.ToArray())
                foreach (GameObject g in Tree(c.gameObject, includeInactive)) yield return g;
        }

        internal static IEnumerable<Component> Components(bool includeInactive) =>
            Objects.ToArray().Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy)).SelectMany(g => g.components.ToArray());

        /// <summary>The scene's GameObjects, each followed by its components.</summary>
        internal static IEnumerable<Object> All(bool includeInactive) =>
            Objects.ToArray().Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy)).SelectMany(g => g.components.ToArray().Prepend<Object>(g));

        internal static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject g in Objects.ToArray())
            {
                if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform t = g.transform;
                int i = parts.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--) t = t.parent;
                if (i < 0 && (!path.StartsWith("/") || t.parent == null)) return g;
            }
            return null;
        }

        private static MethodInfo Message(Type t, string name)
        {
            if (!messages.TryGetValue((t, name), out MethodInfo m))
            {
                for (Type b = t; b != null && m == null && b != typeof(MonoBehaviour); b = b.BaseType)
                    m = b.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(t, name)] = m;
            }
            return m;
        }

        internal static void Send(Behaviour b, string name)
        {
            MethodInfo m = Message(b.GetType(), name);
            if (m == null) return;
            // Only parameterless methods are found, and an IEnumerator Start is invoked with its
            // enumerator dropped, whereas Unity runs such a Start as a coroutine.
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Wake(Component c)
        {
            if (c is Behaviour b && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                if (b.enabled) Send(b, "OnEnable");
            }
        }

        internal static void WakeTree(GameObject g)
        {
            foreach (GameObject t in Tree(g, false).ToArray())
                foreach (Component c in t.components.ToArray()) Wake(c);
        }

        /// <summary>One frame: Start, Update, due Invokes, OnGUI, then the Destroys and scene load that fall due.</summary>
        public static void Frame()
        {
            // deltaTime is always FixedDelta times timeScale, whereas Unity measures the real
            // frame time; this loop sends no FixedUpdate or LateUpdate, both of which Unity's loop
            // sends.
            Time.deltaTime = Time.FixedDelta * Time.timeScale;
            Behaviour[] live = Components(false).OfType<Behaviour>().ToArray();
            foreach (Behaviour b in live)
            {
                if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                Wake(b);
                if (!b.started) { b.started = true; Send(b, "Start"); }
            }
            foreach (Behaviour b in live)
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.started) Send(b, "Update");
            Time.time += Time.deltaTime;
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(inv);
                if (inv.mb != null)
                    inv.mb.GetType().GetMethod(inv.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(inv.mb, null);
            }
            GUI.Drawn.Clear();
            foreach (Behaviour b in Components(false).OfType<Behaviour>().ToArray())
                if (!b.destroyed && b.enabled && b.started) Send(b, "OnGUI");
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            FrameCount++;
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        /// <summary>One line of the host's input, "[N] token ...": keys and buttons pressed (a key in lower case) and axes
        /// ("Horizontal=1") held for N frames (default 1); a bare number is N frames with no input. Stops at Application.Quit.</summary>
        public static void Frames(string line)
        {
            List<string> tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            int repeat = 1;
            if (tokens.Count > 0 && int.TryParse(tokens[0], out int n)) { repeat = n; tokens.RemoveAt(0); }
            var axes = tokens.Where(t => t.Contains('=')).ToDictionary(t => t.Split('=')[0], t => float.Parse(t.Split('=')[1], System.Globalization.CultureInfo.InvariantCulture));
            for (int i = 0; i < repeat && !QuitRequested; i++)
            {
                Input.SetFrame(tokens.Where(t => !t.Contains('=')), axes);
                Frame();
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay) => invokes.Add((mb, method, Time.time + delay));
        internal static void ScheduleDestroy(Object o, float delay) => destroys.Add((o, Time.time + delay));

        /// <summary>
        /// No OnDisable or OnDestroy is sent to the removed behaviours, here or when LoadScene
        /// clears the scene, whereas Unity's Destroy and scene changes send both.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                g.transform.parentValue?.children.Remove(g.transform);
                g.transform.parentValue = null;
                MarkDestroyed(g);
            }
            else if (o is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        private static void MarkDestroyed(GameObject g)
        {
            foreach (Transform c in g.transform.children.ToArray()) MarkDestroyed(c.gameObject);
            foreach (Component c in g.components) c.destroyed = true;
            g.destroyed = true;
            Unregister(g);
        }

        public static void RequestScene(string name) => pendingScene = name;

        /// <summary>Replaces the scene's objects (those kept by DontDestroyOnLoad stay) with the named stand-in scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject g in Objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToArray()) DestroyNow(g);
            destroys.RemoveAll(d => d.obj.destroyed);
            invokes.RemoveAll(i => i.mb.destroyed);
            SceneName = name;
            if (Scenes.TryGetValue(name, out Action build)) build();
            SceneManager.sceneLoaded?.Invoke(SceneManager.GetActiveScene(), LoadSceneMode.Single);
        }

        /// <summary>Instantiate: copies the object's hierarchy, and references inside the copy point at the copies.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var pair in map.ToArray())
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            foreach (var pair in map.ToArray())
                if (pair.Value is Component c) c.OnCloned();
            if (copy.activeInHierarchy) WakeTree(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            g.activeSelfValue = source.activeSelfValue;
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component k = (Component)c.ShallowCopy();
                if (k is Behaviour b) { b.awoken = false; b.started = false; }
                g.AddComponentInternal(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.parentValue = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Only fields that hold an Object, or an array of Objects, are pointed at the copies;
            // a List of Objects still refers to the originals, whereas Unity's Instantiate also
            // remaps references inside serialized lists.
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
