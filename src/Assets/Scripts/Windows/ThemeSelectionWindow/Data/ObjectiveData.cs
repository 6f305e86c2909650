/*
 * Data record for an objective, with an id, a name and a text.
 */
namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class ObjectiveData
    {
        public int id;
        public string name;
        public string text;

    }
}
