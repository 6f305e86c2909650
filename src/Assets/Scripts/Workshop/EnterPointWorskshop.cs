using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// Enter point of the workshop scenes (the editor "Workshop" and the party room "Workshop1"),
	/// on the scene's "EnterPoint" object.
	/// </summary>
	public class EnterPointWorskshop : MonoBehaviour
	{
		public Vector2 ScreenOverride = new Vector2(1280f, 720f);
		public bool Override = true;

		void Awake()
		{
			Time.timeScale = 1f;
			BrisazoWorkshop.enterPoint = this;
			BrisazoWorkshop.enterPointGO = gameObject;
			// As its siblings: the party data loads first (at once when the menu loaded it already).
			PartyData.Load(() => BrisazoWorkshop.Init(), true);
			ShadowNguiController.FadeOut(ShadowNguiController.FADE_OUT_SPEED);
		}
	}
}
