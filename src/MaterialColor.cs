/*
 * Applies a MetalColor's four values to this renderer's material as colour, specular colour,
 * shininess and reflection.
 */
using UnityEngine;

public class MaterialColor : MonoBehaviour {

    public void SwapColor(MetalColor c) {
        Material material = renderer.material;
        material.color = c.color;
        material.SetColor("_SpecColor", c.specColor);
        material.SetFloat("_Shininess", c.gloss);
        material.SetFloat("_Reflection", c.reflection);
    }
}
