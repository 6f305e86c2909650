/*
 * Data record that pairs an id with an array of floats.
 */
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;

namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class AcceptData
    {
        public int id;
        public float[] accept;
    }  
}
