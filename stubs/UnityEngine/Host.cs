// Stand-in for Unity's player loop and scene loading (Unity is not here): the host side that the example and the tests drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // A sixteenth of a second, so that game time adds up exactly.
        public const float FrameTime = 0.0625f;
        public static List<string> Log = new List<string>();
        public static bool QuitRequested;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<string> draws = new List<string>();
        internal static Scene activeScene;
        internal static object pendingScene;
        internal static int frame;
        internal static KeyCode key, pendingKey;
        static Vector2? tap, pendingTap;
        static List<string> lastDraws = new List<string>();
        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;

        // Build index follows the order of registration.
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void Load(object nameOrIndex)
        {
            pendingScene = nameOrIndex;
            LoadPending();
        }

        public static void Key(KeyCode k) { pendingKey = k; }
        public static void Tap(float x, float y) { pendingTap = new Vector2(x, y); }

        public static void Run(float seconds)
        {
            for (var i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)) && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            // Each frame here advances game time by exactly FrameTime times timeScale, unlike
            // Unity, whose deltaTime follows the real time each frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            key = pendingKey;
            tap = pendingTap;
            pendingKey = KeyCode.None;
            pendingTap = null;
            List<Component> unstarted;
            while ((unstarted = Enabled().Where(c => !c.started).ToList()).Count > 0)
                foreach (var c in unstarted)
                    if (c.enabledNow && !c.started) { c.started = true; Call(c, "Start"); }
            Each("Update");
            foreach (var co in coroutines.ToList())
                if (coroutines.Contains(co) && frame >= co.resumeFrame && Time.time >= co.resumeTime) Step(co);
            // FixedUpdate runs once per frame here, after Update and the coroutines, unlike Unity,
            // which calls it on its own fixed step before Update, zero or more times a frame.
            Each("FixedUpdate");
            draws = new List<string>();
            Each("OnGUI");
            lastDraws = draws;
            key = KeyCode.None;
            tap = null;
            if (pendingScene != null) LoadPending();
        }

        // Every active object by its path, with its Text's text, then the GUI draws of the last frame.
        public static List<string> Show()
        {
            var lines = Tree(null).Where(g => g.activeInHierarchy).Select(g =>
            {
                var text = g.GetComponent<UI.Text>();
                return Path(g) + (text != null ? ": \"" + text.text + "\"" : "");
            }).ToList();
            lines.AddRange(lastDraws);
            return lines;
        }

        public static IEnumerable<Component> ActiveComponents()
        {
            return Tree(null).Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
        }

        internal static void Print(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        internal static bool Tapped(Rect r)
        {
            if (tap == null || !r.Contains(tap.Value)) return false;
            tap = null;
            return true;
        }

        static string Path(GameObject g)
        {
            return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
        }

        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject>();
            foreach (var g in root != null ? new List<GameObject> { root } : objects.Where(o => o.transform.parent == null).ToList()) Walk(g, list);
            return list;
        }

        static void Walk(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (var t in g.transform.children) Walk(t.gameObject, list);
        }

        static IEnumerable<Component> Enabled() { return ActiveComponents().Where(c => c.enabledNow); }

        static void Each(string method)
        {
            foreach (var c in Enabled().ToList()) if (c.enabledNow && c.started) Call(c, method);
        }

        static void LoadPending()
        {
            var target = pendingScene;
            pendingScene = null;
            var index = target is int i ? i : scenes.FindIndex(s => s.Key == target as string);
            if (index < 0 || index >= scenes.Count)
            {
                Print("Scene '" + target + "' couldn't be loaded: it is not in the build");
                return;
            }
            foreach (var root in Tree(null).Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyTree(root);
            activeScene = new Scene(scenes[index].Key, index);
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            // As in a loaded Unity scene, Awake runs only once every field has been set.
            foreach (var root in Tree(null).Where(g => g.transform.parent == null).ToList()) Activate(root);
        }

        internal static void Activate(GameObject go)
        {
            foreach (var g in Tree(go)) foreach (var c in g.components.ToList()) Activate(c);
        }

        internal static void Activate(Component c)
        {
            if (building || c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.enabledNow && !c.destroyed && c.gameObject.activeInHierarchy) { c.enabledNow = true; Call(c, "OnEnable"); }
        }

        internal static void DeactivateTree(GameObject go)
        {
            foreach (var g in Tree(go)) foreach (var c in g.components.ToList()) Deactivate(c);
        }

        internal static void Deactivate(Component c)
        {
            if (!c.enabledNow) return;
            c.enabledNow = false;
            coroutines.RemoveAll(co => co.owner == c);
            Call(c, "OnDisable");
        }

        internal static void DestroyTree(GameObject go)
        {
            DeactivateTree(go);
            foreach (var g in Tree(go))
            {
                g.destroyed = true;
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            go.transform.SetParent(null, false);
        }

        internal static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { coroutines.Remove(co); return; }
            }
            catch (Exception e)
            {
                coroutines.Remove(co);
                Report(e);
                return;
            }
            // Only WaitForSeconds delays a coroutine here; any other yielded value, such as a WWW
            // or a nested coroutine, resumes on the next frame, whereas Unity waits for it to
            // finish.
            var wait = co.routine.Current as WaitForSeconds;
            co.resumeTime = wait != null ? Time.time + wait.seconds : 0;
            co.resumeFrame = wait != null ? 0 : frame + 1;
        }

        static void Call(Component c, string name)
        {
            var key = c.GetType().FullName + "." + name;
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        // Like Unity, an exception in a script is printed and the frame goes on.
        static void Report(Exception e) { Print("Exception: " + e); }
    }
}
