/*
 * Holds a compatibility value together with the text and color used to show it, all set once
 * through the constructor.
 */
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class PartyCompatibilityData
    {
        public float compatibility;
        public string textValue;
        public Color color;

        public PartyCompatibilityData(float i, string t, Color c)
        {
            compatibility = i;
            textValue = t;
            color = c;
        }
    }
}
