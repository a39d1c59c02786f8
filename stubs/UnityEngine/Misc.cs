// Stand-in for the Unity engine: audio and rendering holders (nothing is played or drawn) and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Renderer : Component {
        /// <summary>Each renderer has its own; Instantiate copies it.</summary>
        public Material material = new Material();
    }

    /// <summary>Property values by name; `color` is "_Color".</summary>
    public class Material {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material() {
        }

        public Material(Material source) {
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : default(Color);
        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
    }

    public static class Debug {
        /// <summary>One line to standard output.</summary>
        public static void Log(object message) => Console.Out.WriteLine(message);
    }
}
