/*
 * Holds a fixed palette of 20 colours and hands out one at random; the laser and light controllers
 * use it to recolour their effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Controllers.Objects.LaserLight
{
    public static class LightColors
    {
        private static List<Color> _colors = new List<Color>
        {
            new Color(1.0f, 1.0f, 0.0f),
            new Color(1.0f, 0.04f, 0.95f),
            new Color(0.15f, 0.825f, 0.55f),
            new Color(0.25f, 1f, 0.8f),
            new Color(0f, 1f, 1f),

            new Color(0.04f, 0f, 1f),
            new Color(1f, 0f, 1f),
            new Color(1.0f, 0.95f, 0.50f),
            new Color(0.0f, 1f, 0.375f),
            new Color(1.0f, 0.15f, 0.50f),

            new Color(0.50f, 1.0f, 0.15f),
            new Color(0.00f, 1.0f, 0.40f),
            new Color(0.00f, 0.65f, 1.00f),
            new Color(0.45f, 1.00f, 0.60f),
            new Color(0.75f, 0.90f, 0.60f),

            new Color(0.30f, 0.80f, 0.4f),
            new Color(0.15f, 0.75f, 0.625f),
            new Color(1.00f, 0.40f, 0.60f),
            new Color(0.15f, 0.53f, 0.85f),
            new Color(0.55f, 0.35f, 0.98f)
        };

        /// <summary>
        /// Uses the int overload of UnityEngine.Random.Range, whose upper bound is exclusive. Each
        /// index from 0 to 19 therefore comes up with equal chance and always stays inside the
        /// list.
        /// </summary>
        public static Color GetRandomColor()
        {
            return _colors[UnityEngine.Random.Range(0, _colors.Count)];
        }
    }
}
