/*
 * Plain record pairing a tip id with its text.
 */
namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class TipData
    {
        public int id;
        public string text;
    }
}
