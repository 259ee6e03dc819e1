// Stand-in for the Unity editor and player (UnityEngine): holds the scenes and prefabs that the host
// registers, copies objects, sends the messages and runs the frames on simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame advances time by this fixed 0.02 s, so Run(1) is 50 frames; in Unity the
        /// length of a frame varies.
        /// </summary>
        public const float step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        internal static readonly List<(string name, LoadSceneMode mode)> loads = new List<(string, LoadSceneMode)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool building, quiet;
        internal static int frame;
        internal static double now;
        internal static string key, activeScene = "";

        // A fresh engine: every object is destroyed and nothing is registered.
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) g.Kill();
            objects.Clear(); starts.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); loads.Clear(); scenes.Clear(); prefabs.Clear();
            SceneManager.Clear();
            frame = 0;
            now = 0;
            key = null;
            activeScene = "";
            Screen.SetResolution(1920, 1080, true);
        }

        // Builds a prefab asset: it stays out of the scene and gets no messages.
        public static GameObject Asset(Func<GameObject> build)
        {
            building = true;
            try { return build(); } finally { building = false; }
        }

        public static void Prefab(string name, Func<GameObject> build) => prefabs[name] = Asset(build);
        public static void Scene(string name, Action build) => scenes[name] = build;

        // Opens a scene as pressing Play in the editor with that scene open would.
        public static void Play(string scene) => Load(scene, LoadSceneMode.Single);
        public static void Run(float seconds) { for (int n = (int)Math.Round(seconds / step); n > 0; n--) Frame(); }
        public static void Press(string key) => Frame(key);
        public static void Quit() { foreach (var b in Behaviours(false)) Send(b, "OnApplicationQuit"); }

        public static void Frame(string pressed = null)
        {
            frame++;
            now = frame * (double)step;
            key = pressed;
            var due = starts.ToList();
            starts.Clear();
            foreach (var b in due.Where(b => b.on && !b.started && !b.dead))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours(true)) Send(b, "Update");
            foreach (var c in routines.ToList())
            {
                if (c.owner.dead) routines.Remove(c);
                else if (c.frame < frame && now >= c.due - 1e-4) c.Step();
            }
            foreach (var i in invokes.Where(i => now >= i.due - 1e-4).ToList())
            {
                invokes.Remove(i);
                if (!i.owner.dead) Send(i.owner, i.method);
            }
            foreach (var b in Behaviours(true)) Send(b, "LateUpdate");
            foreach (var d in doomed.Where(d => now >= d.due - 1e-4).ToList())
            {
                doomed.Remove(d);
                (d.obj as GameObject)?.Kill();
            }
            foreach (var l in loads.ToList())
            {
                loads.Remove(l);
                Load(l.name, l.mode);
            }
            key = null;
        }

        static List<MonoBehaviour> Behaviours(bool running) => objects.Where(g => !running || g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !running || b.on && b.started).ToList();

        internal static void Load(string name, LoadSceneMode mode)
        {
            var build = scenes[name];
            if (mode == LoadSceneMode.Single)
            {
                foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) g.Kill();
                activeScene = name;
            }
            int before = objects.Count;
            quiet = true;
            try { build(); } finally { quiet = false; }
            foreach (var g in objects.Skip(before).Where(g => g.transform.parent == null).ToList()) g.Wake();
            SceneManager.Loaded(name, mode);
        }

        // Copies the hierarchy; references inside it point at the copies.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            bool wasQuiet = quiet;
            quiet = true;
            GameObject copy;
            try
            {
                copy = Copy(original, null, map);
                foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
            }
            finally { quiet = wasQuiet; }
            copy.name = original.name + "(Clone)";
            copy.Wake();
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var n = new GameObject(g.name) { tag = g.tag };
            n.SetActive(g.activeSelf);
            n.transform.parent = parent;
            map[g] = n;
            map[g.transform] = n.transform;
            foreach (var c in g.components.Skip(1))
            {
                var k = (Component)Create(c.GetType());
                k.go = n;
                n.components.Add(k);
                map[c] = k;
            }
            foreach (var child in g.transform.children) Copy(child.gameObject, n.transform, map);
            return n;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Only public instance fields are copied; Unity's Instantiate also copies private
            // fields marked SerializeField, which here keep the values their constructor gives.
            foreach (var f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList l when IsList(v.GetType()):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(CopyValue(e, map));
                    return list;
            }
            // A value of a type Unity would not serialize, such as a Dictionary, is shared between
            // original and clone here, whereas Unity's clone would not carry it over.
            if (!IsSerializable(v.GetType())) return v;
            var copy = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, copy, map);
            return copy;
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool IsSerializable(Type t) => t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t);

        // As Unity's serializer: no public string, array, List or [Serializable] field is left null.
        internal static object Create(Type t)
        {
            var o = Activator.CreateInstance(t, true);
            foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(o) == null))
            {
                var ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(o, "");
                else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                else if (IsList(ft) || IsSerializable(ft)) f.SetValue(o, Create(ft));
            }
            return o;
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = m;
        }

        // Calls a message, private or public, with or without the argument; an IEnumerator runs as a coroutine.
        internal static bool Send(MonoBehaviour b, string name, object arg = null)
        {
            var m = (arg == null ? null : Method(b.GetType(), name, 1)) ?? Method(b.GetType(), name, 0);
            if (m == null) return false;
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                var type = m.GetParameters()[0].ParameterType;
                args = new[] { type.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
            }
            object result = null;
            if (Try(() => { result = m.Invoke(b, args); return true; }) && result is IEnumerator routine) b.StartCoroutine(routine);
            return true;
        }

        // An exception in a script is reported and the frame goes on, as in Unity.
        internal static bool Try(Func<bool> f)
        {
            try { return f(); }
            catch (Exception e)
            {
                Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e);
                return false;
            }
        }
    }
}
