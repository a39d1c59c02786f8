// Stand-in for the Unity engine: Input (keys and tilt, both set by the host) and KeyCode.
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode { Space = 32, R = 114, S = 115, W = 119 }

    public static class Input {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; internal set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
    }
}
