/*
 * Holds, on a scene object, a theme value and flags that mark it as a next or back button.
 */
using static Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow;
namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    using UnityEngine;

    public class ThemeType : MonoBehaviour
    {
        public ThemeTypeE Theme;
        public bool isNextButton;
        public bool isBackButton;
    }
}
