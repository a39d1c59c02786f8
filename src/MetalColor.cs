/*
 * A paint's four values, which can be copied, randomized and compared by value.
 */
using System;
using UnityEngine;

/// <summary>
/// A paint: colour, specular colour, gloss (-0.2 to 2) and reflection (0 to 3).
/// </summary>
[Serializable]
public class MetalColor
{
    public Color color;
    public Color specColor;
    public float gloss;
    public float reflection;

    public MetalColor Clone()
    {
        // A memberwise copy shares nothing, as Color is a struct and the other fields are floats.
        return (MetalColor)MemberwiseClone();
    }

    public void Randomize()
    {
        color = RandomColor();
        specColor = RandomColor();
        // Unity's float Range includes both ends, so gloss falls in -0.2..2 and reflection in
        // 0..3.
        gloss = UnityEngine.Random.Range(-0.2f, 2f);
        reflection = UnityEngine.Random.Range(0f, 3f);
    }

    static Color RandomColor()
    {
        // Alpha stays 1, so a random paint is always opaque.
        return new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), 1f);
    }

    public override bool Equals(object obj)
    {
        MetalColor other = obj as MetalColor;
        return other != null && color.Equals(other.color) && specColor.Equals(other.specColor)
            && gloss == other.gloss && reflection == other.reflection;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(color, specColor, gloss, reflection);
    }
}
