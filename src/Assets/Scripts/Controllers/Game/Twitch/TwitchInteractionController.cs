namespace Assets.Scripts.Controllers.Game.Twitch
{
    /// <summary>
    /// The Twitch chat interaction of a level: on after Init, off on levels without the
    /// integration (Disable) and after Destruct.
    /// </summary>
    public class TwitchInteractionController
    {
        private static readonly TwitchInteractionController _instance = new TwitchInteractionController();

        public static TwitchInteractionController Instance
        {
            get { return _instance; }
        }

        private bool _isEnabled;

        public void Init()
        {
            _isEnabled = true;
        }

        public void Disable()
        {
            _isEnabled = false;
        }

        public void Destruct()
        {
            _isEnabled = false;
        }
    }
}
