/*
 * Plain record for a place: id, name, cost, people capacity and image name.
 */
namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class PlaceData
    {
        public int id;
        public string name;
        public int cost;
        public int maxpeople;
        public string image;
    }
}
