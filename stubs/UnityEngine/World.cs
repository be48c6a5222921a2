// Stand-in for Unity's player loop: the live objects, their messages (Awake, OnEnable, Start, Update,
// OnDisable, OnTriggerEnter2D...) called by name, Invoke, 2D triggers, Destroy at the end of the frame,
// Time, Input and the main Camera. The host commands that drive it are in Player.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<BoxCollider2D> colliders = new List<BoxCollider2D>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static GameObject Instantiate(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, map);
            foreach (var pair in map)
                if (pair.Key is Component component)
                    Serial.CopyMembers(component, pair.Value, map);
            copy.name = original.name + "(Clone)";
            Attach(copy.transform, parent);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Object made in map.Values)
            {
                if (made is GameObject go) go.live = true;
                if (made is MonoBehaviour behaviour) behaviours.Add(behaviour);
                if (made is BoxCollider2D collider) colliders.Add(collider);
            }
            Activate(copy);
            return copy;
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject { name = source.name, tag = source.tag, active = source.active };
            map[source] = go;
            foreach (Component component in source.components)
            {
                var made = (Component)Activator.CreateInstance(component.GetType(), true);
                made.owner = go;
                go.components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform made = Clone(child.gameObject, map).transform;
                made.parentTransform = go.transform;
                go.transform.children.Add(made);
            }
            return go;
        }

        internal static void Attach(Transform transform, Transform parent)
        {
            transform.siblings.Remove(transform);
            transform.parentTransform = parent;
            transform.siblings.Add(transform);
        }

        /// <summary>Awake (once) and OnEnable for what is now active in the hierarchy, parents first.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (!go.activeInHierarchy || go.destroyed) return;
                if (!(component is Behaviour behaviour)) continue;
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                if (behaviour.enabled && !behaviour.enabledCalled && go.activeInHierarchy)
                {
                    behaviour.enabledCalled = true;
                    Send(behaviour, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (go.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Disable(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is Behaviour behaviour && behaviour.enabledCalled)
                {
                    behaviour.enabledCalled = false;
                    Send(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active) Disable(child.gameObject);
        }

        /// <summary>Calls the message by name on the class or its bases, any access level, if it has it.</summary>
        internal static bool Send(object target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[(type, message)] = method;
            }
            if (method == null) return false;
            Guard(() => method.Invoke(target, args));
            return true;
        }

        /// <summary>As in Unity, an exception in the game's code is logged and the loop goes on.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Player.errors.Add(e.ToString());
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        static bool Running(Behaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Input.keysDown = Input.pendingKeys;
            Input.pendingKeys = new HashSet<KeyCode>();
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.started && Running(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && Running(b)).ToList())
                if (Running(b)) Send(b, "Update");
            foreach (var call in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (!call.target.destroyed) Send(call.target, call.method);
            }
            Triggers();
            Input.keysDown.Clear();
            FlushDestroys();
        }

        /// <summary>OnTriggerEnter2D to both sides of each pair of active boxes that overlap now and did not last frame.</summary>
        static void Triggers()
        {
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var active = colliders.Where(Running).ToList();
            for (int i = 0; i < active.Count; i++)
                for (int j = i + 1; j < active.Count; j++)
                    if (active[i].Overlaps(active[j])) now.Add((active[i], active[j]));
            foreach (var (a, b) in now)
            {
                if (touching.Contains((a, b)) || !Running(a) || !Running(b)) continue;
                foreach (var target in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(target, "OnTriggerEnter2D", b);
                foreach (var target in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(target, "OnTriggerEnter2D", a);
            }
            touching = now;
        }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                GameObject[] queued = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (GameObject go in queued)
                {
                    if (go.destroyed || !go.live) continue;
                    if (go.activeInHierarchy) Disable(go);
                    go.transform.siblings.Remove(go.transform);
                    MarkDestroyed(go);
                }
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components)
            {
                component.destroyed = true;
                if (component is MonoBehaviour behaviour) behaviours.Remove(behaviour);
                if (component is BoxCollider2D collider) colliders.Remove(collider);
            }
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static void Reset()
        {
            foreach (Transform root in roots) MarkDestroyed(root.gameObject);
            roots.Clear();
            behaviours.Clear();
            colliders.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            touching.Clear();
            Resources.cache.Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.mousePosition = Vector3.zero;
            Input.pendingKeys.Clear();
            Input.keysDown.Clear();
        }

        /// <summary>Every live object (or every one active in the hierarchy), parents first, in sibling order.</summary>
        internal static IEnumerable<GameObject> Hierarchy(bool activeOnly) => Walk(roots, activeOnly);

        /// <summary>An object and all its children, active or not.</summary>
        internal static IEnumerable<GameObject> Below(GameObject go) => Walk(new[] { go.transform }, false);

        static IEnumerable<GameObject> Walk(IEnumerable<Transform> tops, bool activeOnly)
        {
            var stack = new Stack<Transform>(tops.Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (activeOnly && !t.gameObject.active) continue;
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { None, Space, Escape, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => 0;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    /// <summary>An orthographic camera at the origin showing 5 units above and below the centre of a 1080 x 1920 screen.</summary>
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3((position.x - 540) * 5 / 960, (position.y - 960) * 5 / 960, position.z);
    }
}
