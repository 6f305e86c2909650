namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Credits of the title options; like the controls screen, its one button goes back to the options menu.
	/// </summary>
	public class CreditsMenu : ControlsMenu
	{
		public override void PreInit()
		{
			SetBundlPrefab("menu", "CreditsMenu");
		}
	}
}
