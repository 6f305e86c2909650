using App.View.Screens;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;

namespace Assets.Scripts.View.Screens
{
    /// <summary>
    /// The screen of a running level: showing it starts the game of the current level (or the
    /// workshop level the game controller was given).
    /// </summary>
    public class GameScreen : ScreenComponent
    {
        private bool _levelIsInit;

        public GameScreen() : base(string.Empty, 100)
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("screen", "GameScreen");
        }

        protected override void OnShow()
        {
            _levelIsInit = false;
            BrisaZoMainMenu.StartGame();
            // While the level runs, Escape or the pad's menu button opens the pause screen.
            FrameCreator.AddNormal(GameController.CheckPause);
        }

        protected override void OnHide()
        {
            FrameCreator.RemoveNormal(GameController.CheckPause);
        }

        /// <summary>
        /// Told by the game controller once the level and its gui are built.
        /// </summary>
        public void LevelIsInit()
        {
            _levelIsInit = true;
        }

        /// <summary>
        /// The level loads while the shade covers the switch, so the shade waits for LevelIsInit.
        /// </summary>
        public override bool NeedLoadContent(object data = null)
        {
            return true;
        }

        public override bool IsCompleteLoadContent()
        {
            return _levelIsInit;
        }
    }
}
