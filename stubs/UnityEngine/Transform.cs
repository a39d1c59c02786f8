// Stand-in for the Unity engine: Transform, the parent chain with local and world placement.
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Reparenting keeps the local values (Unity keeps the world ones).</summary>
        public Transform parent {
            get => parentT;
            set {
                parentT?.children.Remove(this);
                parentT = value;
                parentT?.children.Add(this);
            }
        }

        public Transform root => (object)parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        /// <summary>
        /// Out of range, this throws the list's ArgumentOutOfRangeException, while Unity throws its
        /// own UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// lossyScale is private in this stub, while Unity exposes it publicly.
        /// </summary>
        Vector3 lossyScale => (object)parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 position {
            get => (object)parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition);
            set {
                if ((object)parentT == null) {
                    localPosition = value;
                    return;
                }
                Vector3 p = Quaternion.Inverse(parentT.rotation) * (value - parentT.position), s = parentT.lossyScale;
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public Quaternion rotation {
            get => (object)parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 localEulerAngles {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }
    }
}
