/*
 * MonoBehaviour that tags a poster GameObject with a PersonTypeE value, so its person type can be
 * read from the object.
 */
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    /// <summary>
    /// компонент содерж. тип постера
    /// </summary>
    public class PersonType : MonoBehaviour
    {
        public ThemeSelectionWindow.PersonTypeE Person;
    }
}
