// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and RequireComponent.
using System;

namespace UnityEngine {
    public class Component : Object {
        internal GameObject go;
        /// <summary>Has had its first activation (Awake for a MonoBehaviour).</summary>
        internal bool awoken;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component {
        internal bool on = true;

        /// <summary>
        /// On a live active scene object, switching sends OnEnable or OnDisable. A disabled
        /// behaviour gets no Start, Update or FixedUpdate.
        /// </summary>
        public bool enabled {
            get => on;
            set {
                if (on == value) {
                    return;
                }
                on = value;
                if (awoken && !destroyed && !World.building && go.inScene && go.activeInHierarchy) {
                    World.Call(this, value ? "OnEnable" : "OnDisable", null);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        /// <summary>Runs the method from the frame loop once `delay` seconds have passed.</summary>
        public void Invoke(string methodName, float delay) {
            World.invokes.Add(new World.Invocation { target = this, method = methodName, due = World.now + delay, order = World.invokeCount++ });
        }

        public void CancelInvoke(string methodName) {
            foreach (World.Invocation i in World.invokes.FindAll(x => ReferenceEquals(x.target, this) && x.method == methodName)) {
                i.cancelled = true;
                World.invokes.Remove(i);
            }
        }
    }

    /// <summary>AddComponent adds the named component first when the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        public Type type;

        public RequireComponent(Type type) {
            this.type = type;
        }
    }
}
