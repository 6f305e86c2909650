/*
 * Fullscreen on/off picker with the values "no" and "yes", saved to
 * GameOptionsController.Fullscreen. If the submenu has a Checkbox child, that sprite animation
 * shows the value instead of a text label. Init handles a missing left or right button object by
 * logging it and not creating that button. Back leaves the video and audio page for the options
 * menu.
 */
using Assets.Scripts.Controllers.Engine;
using App.Core.ButtonsManager;
using Assets.Scripts.Core.Localization;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	public class VideoFullscreenSubmenu : SubmenuContext
	{
		public VideoFullscreenSubmenu(UnityEngine.GameObject clip)
		{
			Init(clip);
		}


		public void Init(UnityEngine.GameObject clip)
		{
			InitChilds(clip);

			availableValueList.Add("no");
			availableValueList.Add("yes");

			// Finding Checkbox switches the submenu to animation mode: it stores the animator,
			// sets isAnimation and hides the text label.
			UnityEngine.GameObject go = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(subMenu, "Checkbox");
			if (go != null)
			{
				animator = go.GetComponent<tk2dSpriteAnimator>();
				isAnimation = true;
				HideLabel();
			}

			// Must come after the animator setup, because a match calls UpdateAnimation.
			ReadCurrentValueFromGameOptions();
			SetNewLabel(currentValue.ToUpper());

			if (_menuButtonsGO[0] != null)
			{
				GestureButton left = new GestureButton(_menuButtonsGO[0], () => PreviousValue());
				left.SetLabel(Lang.Transl(string.Empty).ToUpper());
				_menuButtons.Add(left);
			}
			else
			{
				UnityEngine.Debug.Log("VideoFullscreenSubmenu::Init _menuButtonsGO[0]= null");
			}

			if (_menuButtonsGO[1] != null)
			{
				GestureButton right = new GestureButton(_menuButtonsGO[1], () => NextValue());
				right.SetLabel(Lang.Transl(string.Empty).ToUpper());
				_menuButtons.Add(right);
			}
			else
			{
				UnityEngine.Debug.Log("VideoFullscreenSubmenu::Init _menuButtonsGO[1]= null");
			}

			// Applies only to the buttons that were actually created, which may be zero, one or
			// two.
			_menuButtons.ForEach(e => e.SetAlwaysShow());
		}


		public void ReadCurrentValueFromGameOptions()
		{
			int i = 0;
			// A stored "yes" gives currentIndex 1 and plays the matching animation. Any other text
			// leaves the current index unchanged.
			string value = GameOptionsController.Instance.Fullscreen;

			foreach (string option in availableValueList)
			{
				if (option.Equals(value))
				{
					currentIndex = i;
					currentValue = availableValueList[currentIndex];
					UpdateAnimation();
					break;
				}
				i++;
			}
		}


		protected override void ApplyChanges()
		{
			GameOptionsController.Instance.Fullscreen = currentValue;
			GameOptionsController.Instance.UpdateGameOptions();
		}


		protected override void Back()
		{
			TitleScrn.videoAudioOptionsMenu.Hide();
			TitleScrn.optionsMenu.Show();
		}
	}
}
