using App.View;
using App.View.Screens;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.View.Menu;

namespace Assets.Scripts.View.Screens
{
    /// <summary>
    /// The splash shown at start: it moves on to the title screen after a while, or at once when
    /// its menu's forward input skips it.
    /// </summary>
    public class SplashScreen : ScreenComponent
    {
        /// <summary>
        /// Frames the splash stays before it moves on by itself.
        /// </summary>
        private const int SHOW_FRAMES = 300;

        private readonly SplashScreenMenu menu = new SplashScreenMenu();
        private readonly TaskExecutor taskManager = new TaskExecutor();

        public SplashScreen() : base(string.Empty, 200)
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("screen", "SplashScreen");
        }

        protected override void InitChilds()
        {
            menu.Init(199);
        }

        protected override void OnShow()
        {
            menu.Show();
            taskManager.Pause(SHOW_FRAMES);
            taskManager.AddInstantTask(SkipSplashScreen);
        }

        protected override void OnHide()
        {
            taskManager.Clean();
            menu.Hide();
        }

        /// <summary>
        /// Leaves the splash for the title screen; the splash is not kept for a later back.
        /// </summary>
        public void SkipSplashScreen()
        {
            Gui.ShowScreen(Gui.ScreenType.TitleScreen, null, true, true);
        }
    }
}
