// Stand-in for Unity's object model (UnityEngine): objects, game objects, components and behaviours,
// with only the members that the game's scripts call. Host.cs runs them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }
        internal virtual bool dead => false;

        static bool Exists(Object o) => o is not null && !o.dead;
        public static implicit operator bool(Object o) => Exists(o);
        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => Exists(a) || Exists(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary>
        /// Casts the original to GameObject, so passing a component throws InvalidCastException in
        /// this stub. Unity instead accepts a component, copies its whole object and returns the
        /// copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Host.Clone((GameObject)(Object)original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Host.Clone((GameObject)(Object)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj, float t = 0) => Host.doomed.Add((obj, Host.now + t));
        /// <summary>
        /// Casts the target to GameObject, so a component throws here. Unity accepts a component
        /// and keeps the object it sits on.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).transform.root.gameObject.kept = true;
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, destroyed, kept;
        bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            asset = Host.building;
            if (!asset) Host.objects.Add(this);
        }

        internal override bool dead => destroyed;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Host.Create(typeof(T));
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy && !asset && !Host.quiet) b.Enable();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (value) Wake();
            else if (was) Sleep();
        }

        // Awake and OnEnable for the behaviours that have just become active in the scene.
        internal void Wake()
        {
            if (asset || destroyed || Host.quiet || !activeInHierarchy) return;
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Enable();
            foreach (var c in transform.children.ToList()) c.gameObject.Wake();
        }

        internal void Sleep()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Disable();
            foreach (var c in transform.children.ToList()) c.gameObject.Sleep();
        }

        internal void Kill()
        {
            if (destroyed) return;
            Sleep();
            foreach (var g in Tree().ToList())
            {
                g.destroyed = true;
                Host.objects.Remove(g);
            }
            transform.parent = null;
        }

        /// <summary>
        /// Compares the whole name only. Unity's Find also reads a name containing '/' as a path
        /// down the hierarchy; this stub does not.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        // Calls the method on every behaviour of this object that has it, as a wired UI button would.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) found |= Host.Send(b, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage: no receiver for " + methodName + " on " + name);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        internal override bool dead => go.destroyed;
    }

    // Values are stored as set: no matrix math.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }
        public Transform parent { get => up; set => SetParent(value); }
        public Transform root => up == null ? this : up.root;

        public void SetParent(Transform p)
        {
            up?.children.Remove(this);
            up = p;
            p?.children.Add(this);
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Send(this, "Awake");
            }
            if (on || dead || !gameObject.activeInHierarchy) return;
            on = true;
            Host.Send(this, "OnEnable");
            if (!started) Host.starts.Add(this);
        }

        internal void Disable()
        {
            if (!on) return;
            on = false;
            Host.Send(this, "OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Host.routines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Method(GetType(), methodName, 0).Invoke(this, null));
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.now + time));
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double due;

        // Runs to the next yield: null waits a frame, WaitForSeconds waits its simulated seconds.
        internal void Step()
        {
            if (!Host.Try(routine.MoveNext)) Host.routines.Remove(this);
            frame = Host.frame;
            due = Host.now + (routine.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
