/*
 * Component that stores a background value on a scene object.
 */
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    public class BackgroundType:MonoBehaviour
    {
        public ThemeSelectionWindow.BackgroundTypeE Background;
    }
}
