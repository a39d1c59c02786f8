// Stand-in for the Unity engine: the player's side (levels, prefabs, frames, input) for the start
// program and tests, and the engine's bookkeeping of live objects and their messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Host-only (not a Unity name): what Unity's player does. Nothing in src/ calls it.
    /// </summary>
    public static class Host {
        public static bool hasQuit;

        /// <summary>`build` makes the level's objects; no messages are sent while it runs.</summary>
        public static void RegisterLevel(int index, string name, Action build) {
            World.levels.Add(new World.Level { index = index, name = name, build = build });
        }

        /// <summary>A prefab root: it and everything parented under it stay outside the scene.</summary>
        public static GameObject Prefab(string name) {
            GameObject g = new GameObject(name);
            g.isPrefab = true;
            return g;
        }

        /// <summary>One frame of 0.02 s: pending Starts, FixedUpdate, Update, due Invokes.</summary>
        public static void Step() => World.Step();

        public static void Wait(float seconds) {
            for (int i = (int)Math.Ceiling(seconds / 0.02 - 1e-4); i > 0; i--) {
                World.Step();
            }
        }

        /// <summary>GetKeyDown (or GetKeyUp) answers true during the next frame only.</summary>
        public static void SetKey(KeyCode key, bool down) {
            if (down) {
                Input.held.Add(key);
                Input.pressed.Add(key);
            } else {
                Input.held.Remove(key);
                Input.released.Add(key);
            }
        }

        public static void SetTilt(Vector3 acceleration) => Input.acceleration = acceleration;

        /// <summary>Every live scene object, roots and children, active or not, in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects() => World.all.FindAll(g => !g.destroyed && g.inScene);

        /// <summary>The first live scene object of that name, active ones first; null if none.</summary>
        public static GameObject Find(string name) {
            List<GameObject> named = World.all.FindAll(g => !g.destroyed && g.inScene && g.name == name);
            return named.Find(g => g.activeInHierarchy) ?? (named.Count > 0 ? named[0] : null);
        }

        /// <summary>
        /// For tests: destroys every object (scene ones with their messages) and forgets levels,
        /// timers, keys, tilt, time, the quit flag and PlayerPrefs' memory.
        /// </summary>
        public static void Reset() {
            World.building = false;
            foreach (bool prefabs in new[] { false, true }) {
                foreach (GameObject g in World.all.ToArray()) {
                    if (!g.destroyed && g.transform.parent == null && g.isPrefab == prefabs) {
                        Object.Destroy(g);
                    }
                }
            }
            World.all.Clear();
            World.kept.Clear();
            World.levels.Clear();
            World.pending.Clear();
            World.invokes.Clear();
            World.frames = 0;
            Input.held.Clear();
            Input.pressed.Clear();
            Input.released.Clear();
            Input.acceleration = Vector3.zero;
            Time.time = Time.deltaTime = 0;
            Application.loadedLevel = -1;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            hasQuit = false;
            PlayerPrefs.data = null;
        }
    }

    /// <summary>
    /// The engine's bookkeeping: live objects in creation order, messages, levels and frames.
    /// </summary>
    internal static class World {
        internal class Level {
            public int index;
            public string name;
            public Action build;
        }

        internal class Invocation {
            public MonoBehaviour target;
            public string method;
            public double due;
            public long order;
            public bool cancelled;
        }

        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Level> levels = new List<Level>();
        internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static long invokeCount;
        internal static long frames;
        /// <summary>True while a level is built: no messages at all.</summary>
        internal static bool building;

        internal static double now => frames * 0.02;

        static readonly Dictionary<(Type, string), (MethodInfo m, Type p)[]> methods = new Dictionary<(Type, string), (MethodInfo, Type)[]>();

        /// <summary>
        /// Calls the named method (public or private, base types included) if the component has
        /// it: with the value when a one-parameter overload takes it, else without. Exceptions
        /// propagate unwrapped.
        /// </summary>
        internal static void Call(Component c, string name, object arg) {
            if (!methods.TryGetValue((c.GetType(), name), out (MethodInfo m, Type p)[] found)) {
                List<(MethodInfo, Type)> list = new List<(MethodInfo, Type)>();
                for (Type t = c.GetType(); t != null; t = t.BaseType) {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        ParameterInfo[] ps = m.GetParameters();
                        if (m.Name == name && ps.Length <= 1 && !m.IsGenericMethodDefinition) {
                            list.Add((m, ps.Length == 1 ? ps[0].ParameterType : null));
                        }
                    }
                }
                methods[(c.GetType(), name)] = found = list.ToArray();
            }
            (MethodInfo m, Type p) target = Array.Find(found, f => arg != null && f.p != null && f.p.IsInstanceOfType(arg));
            object[] args = target.m != null ? new[] { arg } : null;
            if (target.m == null) {
                target = Array.Find(found, f => f.p == null);
            }
            target.m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>First activation: Awake, then OnEnable if enabled; Start is queued.</summary>
        internal static void Wake(Component c) {
            c.awoken = true;
            if (c is MonoBehaviour b) {
                Call(b, "Awake", null);
                if (b.on && !b.destroyed && b.go.activeInHierarchy) {
                    Call(b, "OnEnable", null);
                }
                pending.Add(b);
            }
        }

        /// <summary>
        /// Wakes, in creation order, every component not yet woken on these live, active scene
        /// objects.
        /// </summary>
        internal static void Wake(IEnumerable<GameObject> objects) {
            foreach (GameObject g in new List<GameObject>(objects)) {
                foreach (Component c in g.components.ToArray()) {
                    if (!c.destroyed && !c.awoken && g.inScene && g.activeInHierarchy) {
                        Wake(c);
                    }
                }
            }
        }

        internal static void Activate(GameObject g) {
            foreach (Component c in g.components.ToArray()) {
                if (g.destroyed || !g.activeInHierarchy) {
                    return;
                }
                if (!c.destroyed && !c.awoken) {
                    Wake(c);
                } else if (!c.destroyed && c is Behaviour b && b.on) {
                    Call(c, "OnEnable", null);
                }
            }
            foreach (Transform child in g.transform.children.ToArray()) {
                if (child.gameObject.active) {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Deactivate(GameObject g) {
            foreach (Component c in g.components.ToArray()) {
                if (!c.destroyed && c.awoken && c is Behaviour b && b.on) {
                    Call(c, "OnDisable", null);
                }
            }
            foreach (Transform child in g.transform.children.ToArray()) {
                if (child.gameObject.active) {
                    Deactivate(child.gameObject);
                }
            }
        }

        static void Gather(GameObject g, List<GameObject> tree) {
            tree.Add(g);
            foreach (Transform child in g.transform.children) {
                Gather(child.gameObject, tree);
            }
        }

        /// <summary>
        /// Parent first: OnDisable (if active and enabled) then OnDestroy to every woken
        /// component; then the whole hierarchy is dead and detached from its parent.
        /// </summary>
        internal static void DestroyObject(GameObject g) {
            if (g.dying) {
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Gather(g, tree);
            tree.ForEach(x => x.dying = true);
            if (!building && g.inScene) {
                foreach (GameObject x in tree) {
                    Array.ForEach(x.components.ToArray(), Farewell);
                }
            }
            foreach (GameObject x in tree) {
                x.destroyed = true;
                x.components.ForEach(c => c.destroyed = true);
            }
            g.transform.parent = null;
            all.RemoveAll(x => x.destroyed);
            kept.Remove(g);
        }

        internal static void DestroyComponent(Component c) {
            if (!building && c.go.inScene) {
                Farewell(c);
            }
            c.destroyed = true;
            c.go.components.Remove(c);
        }

        static void Farewell(Component c) {
            if (c.destroyed || !c.awoken) {
                return;
            }
            if (c is Behaviour b && b.on && c.go.activeInHierarchy) {
                Call(c, "OnDisable", null);
            }
            if (!c.destroyed) {
                Call(c, "OnDestroy", null);
            }
        }

        /// <summary>Sends the message to every component of the live, active scene objects.</summary>
        internal static void Broadcast(string name, object arg) {
            foreach (GameObject g in all.ToArray()) {
                foreach (Component c in g.components.ToArray()) {
                    if (!c.destroyed && g.inScene && g.activeInHierarchy) {
                        Call(c, name, arg);
                    }
                }
            }
        }

        internal static void LoadLevel(Predicate<Level> match, object key) {
            Level level = levels.Find(match);
            if (level == null) {
                throw new ArgumentException("No level registered as " + key);
            }
            foreach (GameObject g in all.ToArray()) {
                if (!g.destroyed && g.transform.parent == null && !g.isPrefab && !kept.Contains(g)) {
                    DestroyObject(g);
                }
            }
            Application.loadedLevel = level.index;
            bool nested = building;
            building = true;
            try {
                level.build();
            } finally {
                building = nested;
            }
            if (!nested) {
                Wake(all);
                Broadcast("OnLevelWasLoaded", level.index);
            }
        }

        static bool Runnable(MonoBehaviour b) => !b.destroyed && b.on && b.go.inScene && b.go.activeInHierarchy;

        internal static void Step() {
            frames++;
            Time.deltaTime = 0.02f;
            Time.time = (float)now;
            // Starts queued by a Start still run before this frame's updates.
            for (bool started = true; started; ) {
                started = false;
                foreach (MonoBehaviour b in pending.ToArray()) {
                    if (b.destroyed || b.started) {
                        pending.Remove(b);
                    } else if (Runnable(b)) {
                        pending.Remove(b);
                        b.started = started = true;
                        Call(b, "Start", null);
                    }
                }
            }
            Run("FixedUpdate");
            Run("Update");
            List<Invocation> due = invokes.FindAll(i => i.due <= now + 1e-5);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (Invocation i in due) {
                if (!i.cancelled) {
                    invokes.Remove(i);
                    if (!i.target.destroyed) {
                        Call(i.target, i.method, null);
                    }
                }
            }
            Input.pressed.Clear();
            Input.released.Clear();
        }

        static void Run(string message) {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in all) {
                foreach (Component c in g.components) {
                    if (c is MonoBehaviour b && b.started) {
                        list.Add(b);
                    }
                }
            }
            foreach (MonoBehaviour b in list) {
                if (Runnable(b)) {
                    Call(b, message, null);
                }
            }
        }
    }
}
