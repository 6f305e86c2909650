namespace Assets.Scripts.Windows.MobileTabletWindow
{
    /// <summary>
    /// Row of the leaderboard names table.
    /// </summary>
    public class TopPersonName
    {
        public string name;
    }
}
