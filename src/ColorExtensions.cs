/*
 * Converts an RGB colour to hue, saturation and value from its largest and smallest channels.
 */
using System;
using UnityEngine;

namespace StructExtensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// RGB to hue (degrees 0-360), saturation and value; the inverse of ColorHSVA.ToColor.
        /// </summary>
        public static ColorHSVA ToHSVA(this Color c)
        {
            float max = Math.Max(c.r, Math.Max(c.g, c.b));
            float delta = max - Math.Min(c.r, Math.Min(c.g, c.b));
            float h = 0f;
            if (delta > 0f)
            {
                // The largest channel picks the 60-degree sector: (1, 0.5, 0) has max r and delta
                // 1, so h = 60 * 0.5 = 30.
                if (max == c.r)
                    h = 60f * ((c.g - c.b) / delta);
                else if (max == c.g)
                    h = 60f * ((c.b - c.r) / delta + 2f);
                else
                    h = 60f * ((c.r - c.g) / delta + 4f);
                // Only the red case can go below zero (down to -60), so adding 360 keeps h in
                // 0..360.
                if (h < 0f)
                    h += 360f;
            }
            float s = max > 0f ? delta / max : 0f;
            return new ColorHSVA(h, s, max, c.a);
        }
    }
}
