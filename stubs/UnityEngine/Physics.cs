// Stand-in for the Unity engine: physics components as plain holders (no simulation).
using System;

namespace UnityEngine {
    [Flags]
    public enum RigidbodyConstraints {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 centerOfMass;

        /// <summary>The transform's world position.</summary>
        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>
        /// Unity applies this at the next physics step, but the stub moves the transform at once.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public struct JointSpring {
    }

    public struct WheelFrictionCurve {
        public float stiffness;
    }

    public class Collider : Component {
    }

    public class WheelCollider : Collider {
        public float mass = 1f;
        public float suspensionDistance = 0.1f;
        public JointSpring suspensionSpring;
        public WheelFrictionCurve forwardFriction;
        public WheelFrictionCurve sidewaysFriction;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float rpm;
    }

    /// <summary>Handed to OnCollisionEnter by the host.</summary>
    public class Collision {
    }
}
