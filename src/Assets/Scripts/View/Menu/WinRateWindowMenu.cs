/*
 * Same two-button pattern as the play-next popup, used for the win rate window with its own
 * WinRateWindowMenu prefab. Callers assign onClickButton0 and onClickButton1. A press logs and
 * then calls the matching hook if it is not null. Buttons are built on the first show only, each
 * show takes menu input, and hiding does not hand input elsewhere.
 */
using System;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.InputButton;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Core.Localization;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	public class WinRateWindowMenu : MenuContext
	{
		/// <summary>
		/// The left button calls onClickButton0 and the right button calls onClickButton1. Either
		/// may stay null, in which case the press only logs.
		/// </summary>
		public Action onClickButton0;
		public Action onClickButton1;

		public override void PreInit()
		{
			SetBundlPrefab("menu", "WinRateWindowMenu");
		}


		protected override void CreateButtons()
		{
			// Index 0 becomes _backButton and index 1 becomes _forvardButton. Both use white text
			// with the ultramarine shadow, in both normal and active states.
			_backButton = new GestureButton(_menuButtonsGO[0], () => OnClickButton0());
			_backButton.SetLabel(Lang.Transl(string.Empty).ToUpper());
			_backButton.SetLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_backButton.SetActiveLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_backButton.SetAnimation(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
			_menuButtons.Add(_backButton);

			_forvardButton = new GestureButton(_menuButtonsGO[1], () => OnClickButton1());
			_forvardButton.SetLabel(Lang.Transl(string.Empty).ToUpper());
			_forvardButton.SetLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_forvardButton.SetActiveLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_forvardButton.SetAnimation(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
			_menuButtons.Add(_forvardButton);

			// Set after both buttons are added so that OnShow never repeats CreateButtons.
			buttonsCreated = true;
			UpdateMenu();
		}


		protected override void OnShow()
		{
			if (!buttonsCreated)
			{
				CreateButtons();			
			}

			MenuInputManager.Instance.SetMenuContext(this);
		}


		protected override void OnHide()
		{
		}


		private void OnClickButton0()
		{
			UnityEngine.Debug.Log("OnClickButton0");
			if (onClickButton0 != null)
				onClickButton0();
		}


		private void OnClickButton1()
		{
			UnityEngine.Debug.Log("OnClickButton1");
			if (onClickButton1 != null)
				onClickButton1();
		}
	}
}
