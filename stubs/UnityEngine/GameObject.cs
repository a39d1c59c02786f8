// Stand-in for the Unity engine: GameObject, a named, activatable holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isPrefab;
        internal bool dying;
        readonly Transform tr;

        public GameObject() : this("New Game Object") {
        }

        public GameObject(string name) {
            this.name = name;
            tr = (Transform)AddRaw(typeof(Transform));
            tr.awoken = true;
            World.all.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);
        /// <summary>Scene membership: the root of the hierarchy is not a prefab.</summary>
        internal bool inScene => !tr.root.gameObject.isPrefab;

        /// <summary>
        /// Sets the flag first, then sends Awake/OnEnable or OnDisable down the active hierarchy.
        /// </summary>
        public void SetActive(bool value) {
            bool was = activeInHierarchy;
            active = value;
            if (destroyed || !inScene || World.building || was == activeInHierarchy) {
                return;
            }
            if (value) {
                World.Activate(this);
            } else {
                World.Deactivate(this);
            }
        }

        internal Component AddRaw(Type type) {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Adds any [RequireComponent] first; on a live active scene object the new component gets
        /// Awake and OnEnable at once and Start on the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                if (!components.Exists(c => !c.destroyed && r.type.IsInstanceOfType(c))) {
                    AddComponent(r.type);
                }
            }
            Component added = AddRaw(type);
            if (!destroyed && !World.building && inScene && activeInHierarchy) {
                World.Wake(added);
            }
            return added;
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (!c.destroyed && c is T) {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        /// <summary>Self included; inactive objects are skipped.</summary>
        public T GetComponentInChildren<T>() {
            T[] found = GetComponentsInChildren<T>(false);
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>Self included, depth first.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> found) {
            if (!includeInactive && !g.activeInHierarchy) {
                return;
            }
            foreach (Component c in g.components) {
                if (!c.destroyed && c is T) {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in g.tr.children) {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        /// <summary>
        /// Calls the method of that name, public or private, on every component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value) {
            foreach (Component c in components.ToArray()) {
                if (!c.destroyed) {
                    World.Call(c, methodName, value);
                }
            }
        }
    }
}
