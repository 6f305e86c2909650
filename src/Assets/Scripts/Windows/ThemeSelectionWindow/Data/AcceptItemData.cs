/*
 * Data record holding an id, a prefab name string and an array of floats.
 */
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;

namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class AcceptItemData
    {
        public int id;
        public string prefab;
        public float[] accept;
    }
}
