// Stand-in for the Unity engine: the base of every engine object, with Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    /// <summary>
    /// A destroyed object compares equal to null and converts to false, as in Unity.
    /// </summary>
    public class Object {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Acts at once. A GameObject goes with its whole hierarchy.
        /// </summary>
        public static void Destroy(Object o) {
            // Unity waits until the end of the current frame to destroy an object, but here the
            // object, and for a GameObject its whole hierarchy, is gone as soon as this returns.
            if (o is GameObject g && !g.destroyed) {
                World.DestroyObject(g);
            } else if (o is Component c && !c.destroyed) {
                World.DestroyComponent(c);
            } else if ((object)o != null) {
                o.destroyed = true;
            }
        }

        public static Object Instantiate(Object original) {
            // Unity also accepts a component and returns the matching component of the clone, but
            // here any argument that is not a GameObject throws InvalidCastException.
            Transform t = ((GameObject)original).transform;
            return Clone((GameObject)original, t.localPosition, t.localRotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            return Clone((GameObject)original, position, rotation);
        }

        /// <summary>
        /// Live, active scene objects only; prefabs are never found.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object {
            foreach (GameObject g in World.all) {
                if (g.destroyed || !g.inScene || !g.activeInHierarchy) {
                    continue;
                }
                if (g is T) {
                    return (T)(Object)g;
                }
                foreach (Component c in g.components) {
                    if (!c.destroyed && c is T) {
                        return (T)(Object)c;
                    }
                }
            }
            return null;
        }

        public static void DontDestroyOnLoad(Object o) {
            GameObject g = o is Component ? ((Component)o).gameObject : (GameObject)o;
            // Unity applies this only to root objects and logs a warning for any other object, but
            // this stub keeps the root of whatever hierarchy the object is in.
            World.kept.Add(g.transform.root.gameObject);
        }

        // Instantiate copies the hierarchy, then every component's fields, pointing references
        // into the original hierarchy at the copy.
        static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation) {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> made = new List<GameObject>();
            GameObject copy = CopyTree(original, null, map, made);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map) {
                if (pair.Key is Component && !(pair.Key is Transform)) {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            if (!World.building) {
                World.Wake(made);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map, List<GameObject> made) {
            // Unity adds a "(Clone)" suffix to the name of the top clone, but every copy here
            // keeps the exact name of its original.
            GameObject copy = new GameObject(g.name);
            made.Add(copy);
            copy.active = g.active;
            Transform from = g.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            to.parent = parent;
            map[g] = copy;
            map[from] = to;
            foreach (Component c in g.components) {
                if (!c.destroyed && !(c is Transform)) {
                    map[c] = copy.AddRaw(c.GetType());
                }
            }
            foreach (Transform child in from.children.ToArray()) {
                CopyTree(child.gameObject, to, map, made);
            }
            return copy;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>
        /// Every instance field up to the stand-in's own base classes, whose fields are
        /// bookkeeping (Behaviour.enabled is copied by hand).
        /// </summary>
        static List<FieldInfo> Fields(Type type) {
            if (!fieldCache.TryGetValue(type, out List<FieldInfo> list)) {
                list = new List<FieldInfo>();
                for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
                    // Private fields without SerializeField are copied too, whereas Unity's
                    // Instantiate copies only serialized fields.
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                }
                fieldCache[type] = list;
            }
            return list;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
            foreach (FieldInfo f in Fields(from.GetType())) {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
            if (from is Behaviour) {
                ((Behaviour)to).on = ((Behaviour)from).on;
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map) {
            if (v is Object o) {
                return map.TryGetValue(o, out Object mapped) ? mapped : v;
            }
            if (v is Material m) {
                // Like Unity's `renderer.material`, each renderer has its own material.
                return new Material(m);
            }
            if (v is Array) {
                Array a = (Array)((Array)v).Clone();
                if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType) {
                    for (int i = 0; i < a.Length; i++) {
                        a.SetValue(CopyValue(a.GetValue(i), map), i);
                    }
                }
                return a;
            }
            if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
                IList list = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v) {
                    list.Add(e is Object ? CopyValue(e, map) : e);
                }
                return list;
            }
            return v;
        }
    }
}
