/*
 * Voiceover volume picker over eleven steps, "0" to "100" in tens, stored through
 * SetVoiceoverVolume followed by UpdateGameOptions. If a Volume child is present, it shows the
 * level as a sprite animation and the text label is hidden. Back serves both the title screen and
 * the pause screen, checking each one separately.
 */
using Assets.Scripts.Controllers.Engine;
using App.Core.ButtonsManager;
using Assets.Scripts.Core.Localization;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	public class VoiceoverSubmenu : SubmenuContext
	{
		public VoiceoverSubmenu(UnityEngine.GameObject clip)
		{
			Init(clip);
		}


		public void Init(UnityEngine.GameObject clip)
		{
			InitChilds(clip);

			availableValueList.Add("0");
			availableValueList.Add("10");
			availableValueList.Add("20");
			availableValueList.Add("30");
			availableValueList.Add("40");
			availableValueList.Add("50");
			availableValueList.Add("60");
			availableValueList.Add("70");
			availableValueList.Add("80");
			availableValueList.Add("90");
			availableValueList.Add("100");
		
			// The animation setup must come before ReadCurrentValueFromGameOptions, because a
			// match calls UpdateAnimation.
			UnityEngine.GameObject go = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(subMenu, "Volume");
			if (go != null)
			{
				animator = go.GetComponent<tk2dSpriteAnimator>();
				isAnimation = true;
				HideLabel();
			}

			ReadCurrentValueFromGameOptions();
			SetNewLabel(currentValue.ToUpper());


			GestureButton left = new GestureButton(_menuButtonsGO[0], () => PreviousValue());
			left.SetLabel(Lang.Transl(string.Empty).ToUpper());
			_menuButtons.Add(left);
			GestureButton right = new GestureButton(_menuButtonsGO[1], () => NextValue());
			right.SetLabel(Lang.Transl(string.Empty).ToUpper());
			_menuButtons.Add(right);

			_menuButtons.ForEach(e => e.SetAlwaysShow());
		}


		protected override void ApplyChanges()
		{
			GameOptionsController.Instance.SetVoiceoverVolume(currentValue);
			GameOptionsController.Instance.UpdateGameOptions();
		}


		public void ReadCurrentValueFromGameOptions()
		{
			int i = 0;
			// The volume is cast to int and compared as text. A stored 40 matches "40" at index 4,
			// while a value off the ten-step grid, such as 45, matches nothing and leaves the
			// current index unchanged.
			int value = (int)GameOptionsController.Instance.GetVoiceoverVolume();

			foreach (string option in availableValueList)
			{
				if (option.Equals(value.ToString()))
				{
					currentIndex = i;
					currentValue = availableValueList[currentIndex];
					UpdateAnimation();
					break;
				}
				i++;
			}
		}


		protected override void Back()
		{
			// On the title screen, go back from the video and audio page to the options menu.
			if (TitleScrn.IsShow())
			{
				TitleScrn.videoAudioOptionsMenu.Hide();
				TitleScrn.optionsMenu.Show();
			}
			
			// On the pause screen, clear the options menu's submenu selection and close the
			// options. The two checks are independent, so if both screens report shown, both
			// branches run.
			if (GamePauseScrn.IsShow())
			{
				GamePauseScrn.optionsMenu.DeselectButtons();
				GamePauseScrn.HideOptions();
			}
		}
	}
}
