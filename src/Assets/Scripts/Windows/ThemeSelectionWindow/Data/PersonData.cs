/*
 * Plain field container for a person: display data, unlock and max levels, prefab, an ability
 * section and positive and negative texts, with no behaviour of its own.
 */
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
   public class PersonData
    {
        public int id;
        public string name;
        public string face;
        public string description;
        /// <summary>
        /// faceOffset starts as a two-element array of zeros, so indexes 0 and 1 can be read before
        /// it is assigned.
        /// </summary>
        public int[] faceOffset = new int[2];
        public string grade;
        public int openLevel;
        public int maxLevel;
        public string prefab;

        // Особенность
        public string abilityType;
        public bool enable;

        public string behaviour;
        public string label;
        public int coolDown;
        public string toolType;
        public string icon;
        public int cost;
        public string positive;
        public string negative;
    }
}
