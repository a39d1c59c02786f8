/*
 * A colour in HSV form, which ToColor turns back into RGB for Unity.
 */
using UnityEngine;

/// <summary>
/// A colour as hue in degrees (0-360), saturation, value and alpha (0-1).
/// </summary>
public struct ColorHSVA
{
    public float h;
    public float s;
    public float v;
    public float a;

    public ColorHSVA(float h, float s, float v, float a)
    {
        this.h = h;
        this.s = s;
        this.v = v;
        this.a = a;
    }

    public Color ToColor()
    {
        // Wraps any hue, even a negative one, into 0..360 and then into six 60-degree sectors; h =
        // 30 gives i = 0 and f = 0.5.
        float sector = (((h % 360f) + 360f) % 360f) / 60f;
        int i = (int)sector;
        float f = sector - i;
        float p = v * (1f - s);
        float q = v * (1f - s * f);
        float t = v * (1f - s * (1f - f));
        // In each sector one channel is v, one is p, and the third rises (t) or falls (q) across
        // the sector.
        switch (i)
        {
            case 0: return new Color(v, t, p, a);
            case 1: return new Color(q, v, p, a);
            case 2: return new Color(p, v, t, a);
            case 3: return new Color(p, q, v, a);
            case 4: return new Color(t, p, v, a);
            default: return new Color(v, p, q, a);
        }
    }
}
