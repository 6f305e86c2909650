/*
 * MonoBehaviour that tags a GameObject with a RoomTypeE value, so its room type can be read from
 * the object.
 */
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    /// <summary>
    /// компонент содерж. тип Room
    /// </summary>
    public class RoomType : MonoBehaviour
    {
        public ThemeSelectionWindow.RoomTypeE Room;
    }

}
