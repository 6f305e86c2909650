namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Achievements list of the title options; like the controls screen, its one button goes back to the options menu.
	/// </summary>
	public class AchievementsMenu : ControlsMenu
	{
		public override void PreInit()
		{
			SetBundlPrefab("menu", "AchievementsMenu");
		}
	}
}
