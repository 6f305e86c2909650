/*
 * Builds a title-screen menu from the "TitleScreen" prefab. InitChilds collects "Button0" to
 * "Button6" under MainMenu/Buttons and takes the button spacing from the horizontal distance
 * between the first two. OnShow wraps the first four buttons in GestureButtons with translated,
 * upper-case labels, then UpdateMenu lays out the row. OnHide destroys those wrappers, and
 * DestructChilds lays the row out again before dropping its references. Of the click handlers,
 * "New game" hides the screen, Continue and Options only log, and the rest are empty.
 */
using App.Core.ButtonsManager;
using App.View.Screens;
using Assets.Scripts.Core.GameObjectManager;
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

namespace App.View.Interface
{
	public class TitleScreedBckp : ScreenComponent
	{
		/// <summary>
		/// This count bounds both the lookup loop in InitChilds and the layout loop in UpdateMenu.
		/// </summary>
		private int _menuButtonsCount = 7;
		private int _menuButtonWidth;
		
		private List<GameObject> _menuButtons = new List<GameObject>();
		private GameObject _buttonsContainer;

		private GestureButton _menuButton0;
		private GestureButton _menuButton1;
		private GestureButton _menuButton2;
		private GestureButton _menuButton3;
		
		public TitleScreedBckp () : base (string.Empty, 0)
		{}

		public override void PreInit()
		{
			Debug.Log("MainInterface::PreInit");
			SetBundlPrefab("gui", "TitleScreen");
		}

		protected override void InitChilds()
		{
			Debug.Log("MainInterface::InitChilds");

			var mainMenu = GOManager.GetChildByName(_clip, "MainMenu");
			_menuButtons = new List<GameObject>();
			_buttonsContainer = GOManager.GetChildByName(mainMenu, "Buttons");
			for (var i =0 ; i < _menuButtonsCount; i++)
			{
				_menuButtons.Add(GOManager.GetChildByName(_buttonsContainer, "Button" + i));
			}
			if (_menuButtons.Count > 1)
			{
				// The spacing is the x distance from Button0 to Button1, rounded up; with fewer
				// than two buttons it stays 0, so every button is placed at x 0.
				_menuButtonWidth = Mathf.CeilToInt(GOManager.Distance(_menuButtons[0], _menuButtons[1]).x);
			} 
			
		}

		protected override void DestructChilds()
		{
			Debug.Log("MainInterface::DestructChilds");
			UpdateMenu(true);
			_menuButtons.Clear();
			_menuButtons = null;
			_buttonsContainer = null;
		}

		public override void OnCompleteShow()
		{
			Debug.Log("MainInterface::OnCompleteShow");
			base.OnCompleteShow();
		}
		
		protected override void OnShow()
		{
			Debug.Log("MainInterface::OnShow");
			UpdateButtonsCount();
			// Only buttons 0 to 3 get click handlers; buttons 4 to 6 stay active but have no
			// wrapper.
			_menuButton0 = new GestureButton(_menuButtons[0], OnClickContinue);
			_menuButton0.SetLabel(Lang.Transl("Continue").ToUpper());
			_menuButton0.SetLabelColors(Gui.GuiTextGreen, Gui.GuiTextBlue);
			
			_menuButton1 = new GestureButton(_menuButtons[1], OnClickStart);
			_menuButton1.SetLabel(Lang.Transl("New game").ToUpper());
			_menuButton1.SetLabelColors(Gui.GuiTextGreen, Gui.GuiTextBlue);

			_menuButton2 = new GestureButton(_menuButtons[2], OnClickOptions);
			_menuButton2.SetLabel(Lang.Transl("Options").ToUpper());
			_menuButton2.SetLabelColors(Gui.GuiTextGreen, Gui.GuiTextBlue);

			_menuButton3 = new GestureButton(_menuButtons[3], OnClickQuit);
			_menuButton3.SetLabel(Lang.Transl("Quit").ToUpper());
			_menuButton3.SetLabelColors(Gui.GuiTextGreen, Gui.GuiTextBlue);
			
			UpdateMenu(false);
		}

		/// <summary>
		/// Each button is placed at (number of visible buttons before it) × spacing, and the
		/// container is shifted left by half the total width, rounded up, to centre the row. With 7
		/// buttons and a spacing of 75, the buttons sit at 0 to 450 and the container sits at
		/// -CeilToInt(262.5) = -263.
		/// </summary>
		private void UpdateMenu(bool showAll)
		{
			Debug.Log("MainInterface::UpdateMenu");

			var showButtonsList= new List<bool>();
			
			for (var i = 0; i < _menuButtonsCount; i++) 
			{
				// Every button is marked visible here, so all seven are always laid out.
				showButtonsList.Add(true);
			}

			var showButtonsCount = 0;
			for (var i = 0; i < _menuButtonsCount; i++) 
			{
				GOManager.SetActive(_menuButtons[i], showButtonsList[i]);
				GOManager.SetX(_menuButtons[i], showButtonsCount * _menuButtonWidth);
				showButtonsCount += showButtonsList[i] == true ? 1 : 0;
			}
			
			GOManager.SetX(_buttonsContainer, (-Mathf.CeilToInt(showButtonsCount * _menuButtonWidth / 2f)));
		}

		private void UpdateButtonsCount() 
		{
		}
		
		private void UpdateRightPanel()
		{
		}
		
		/// <summary>
		/// The wrappers are created on each show and destroyed on each hide, so OnShow and OnHide
		/// must alternate.
		/// </summary>
		protected override void OnHide()
		{
			Debug.Log("MainInterface::OnHide");
			_menuButton0.Destruct();
			_menuButton0 = null;
			
			_menuButton1.Destruct();
			_menuButton1 = null;

			_menuButton2.Destruct();
			_menuButton2 = null;

			_menuButton3.Destruct();
			_menuButton3 = null;
		}

		private void OnClickOptions()
		{
			Debug.Log("clic 3");
		}
		
		private void OnClickSettings()
		{			
		}
		
		private void OnClickArmor()
		{
		}
		
		private void OnClickQuit()
		{
		}
		
		private void OnClickFriends()
		{
		}
		
		private void OnClickLetters(object obj = null)
		{
		}
		
		private void OnClickStart()
		{
			Hide();
		}

		private void OnClickNextMission()
		{
		}
		
		private void ClickBossInvite(object obj = null)
		{
		}
		
		private void OnClickContinue()
		{
			Debug.Log("clic 2");
		}
		private void ClickBossCombat()
		{
		}
		
		private void OnClickQuests()
		{
		}
		
		private void OnClickTable1()
		{
		}
		
		private void OnClickTable2()
		{
		}
		
		private void OnClickTable3()
		{
		}
		
		private void OnClickTable4()
		{
		}

		private void LaunchDynamicEmmiter()
		{
		}
	}
}
