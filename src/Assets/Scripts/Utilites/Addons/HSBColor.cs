/*
 * Converts between Unity's RGB Color and hue, saturation and brightness, the HSV model, carrying
 * alpha unchanged in both directions.
 */
using UnityEngine;

namespace Assets.Scripts.Utilites.Addons
{
    /// <summary>
    /// A colour as hue, saturation, brightness and alpha, each from 0 to 1.
    /// </summary>
    public struct HSBColor
    {
        public float h;
        public float s;
        public float b;
        public float a;

        public HSBColor(float h, float s, float b, float a)
        {
            this.h = h;
            this.s = s;
            this.b = b;
            this.a = a;
        }

        public static HSBColor FromColor(Color color)
        {
            float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
            float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
            float delta = max - min;
            // Brightness is the largest channel and saturation is the spread relative to it. Black
            // (max 0) gets saturation 0, and greys keep hue 0 because delta is 0.
            var result = new HSBColor(0f, max > 0f ? delta / max : 0f, max, color.a);
            if (delta > 0f)
            {
                // The largest channel picks the sector. Example: (1, 0.5, 0) has r as max and
                // delta 1, so h = 0.5, then 0.5 / 6 ≈ 0.083.
                if (max == color.r)
                    result.h = (color.g - color.b) / delta;
                else if (max == color.g)
                    result.h = 2f + (color.b - color.r) / delta;
                else
                    result.h = 4f + (color.r - color.g) / delta;
                result.h /= 6f;
                // A red-led colour with b above g gives a negative hue, e.g. (1, 0, 0.5) gives
                // -0.5 / 6, which wraps to about 0.917.
                if (result.h < 0f)
                    result.h += 1f;
            }
            return result;
        }

        public static Color ToColor(HSBColor hsb)
        {
            float v = Mathf.Clamp01(hsb.b);
            float s = Mathf.Clamp01(hsb.s);
            if (s <= 0f)
                return new Color(v, v, v, hsb.a);
            // Only the fractional part of the hue counts, so 1.25 acts as 0.25. h then spans 0 to
            // under 6: its whole part picks the sector and f is the position inside it.
            float h = (hsb.h - Mathf.Floor(hsb.h)) * 6f;
            int sector = (int)Mathf.Floor(h) % 6;
            float f = h - Mathf.Floor(h);
            float p = v * (1f - s);
            float q = v * (1f - s * f);
            float t = v * (1f - s * (1f - f));
            switch (sector)
            {
                case 0: return new Color(v, t, p, hsb.a);
                case 1: return new Color(q, v, p, hsb.a);
                case 2: return new Color(p, v, t, hsb.a);
                case 3: return new Color(p, q, v, hsb.a);
                case 4: return new Color(t, p, v, hsb.a);
                default: return new Color(v, p, q, hsb.a);
            }
        }
    }
}
