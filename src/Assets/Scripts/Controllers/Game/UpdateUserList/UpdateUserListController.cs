namespace Assets.Scripts.Controllers.Game.UpdateUserList
{
    /// <summary>
    /// While the Twitch session is up the server link calls UpdateUserList every frame; this asks
    /// the server for the viewers' avatar list once every UpdateInterval of those calls.
    /// </summary>
    public class UpdateUserListController
    {
        private const int UpdateInterval = 300;

        private TimerCustom _timer;

        public void Init()
        {
            _timer = new TimerCustom();
            _timer.InitTimer(UpdateInterval, App.Server.ServerRequest.UpdateUserAvatarsList, false);
        }

        public void UpdateUserList()
        {
            if (_timer != null)
                _timer.ProcessTimer();
        }

        public void Destruct()
        {
            _timer = null;
        }
    }
}
