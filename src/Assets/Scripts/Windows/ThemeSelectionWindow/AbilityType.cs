/*
 * Component holding an ability value that AbilityPoster reads from its object.
 */
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    public class AbilityType : MonoBehaviour
    {
        public ThemeSelectionWindow.AbilityTypeE Ability;
    }
}
