/*
 * Resolution picker offering 1280x720, 1600x900 and 1920x1080, read from and written to
 * GameOptionsController.Resolution. The left and right buttons step the value, and both stay
 * visible through SetAlwaysShow. ApplyChanges stores the value and calls UpdateGameOptions. Back
 * leaves the video and audio page for the options menu.
 */
using Assets.Scripts.Controllers.Engine;
using App.Core.ButtonsManager;
using Assets.Scripts.Core.Localization;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	public class VideoResolutionSubmenu : SubmenuContext
	{
		public VideoResolutionSubmenu(UnityEngine.GameObject clip)
		{
			Init(clip);
		}


		public void Init(UnityEngine.GameObject clip)
		{
			InitChilds(clip);

			availableValueList.Add("1280x720");
			availableValueList.Add("1600x900");
			availableValueList.Add("1920x1080");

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
			GameOptionsController.Instance.Resolution = currentValue;
			GameOptionsController.Instance.UpdateGameOptions();
		}


		/// <summary>
		/// Matches the stored string exactly; "1600x900" gives currentIndex 1. A resolution outside
		/// these three leaves currentIndex and currentValue as they were.
		/// </summary>
		public void ReadCurrentValueFromGameOptions()
		{
			int i = 0;
			string value = GameOptionsController.Instance.Resolution;

			foreach (string option in availableValueList)
			{
				if (option.Equals(value))
				{
					currentIndex = i;
					currentValue = availableValueList[currentIndex];
					break;
				}
				i++;
			}
		}


		protected override void Back()
		{
			TitleScrn.videoAudioOptionsMenu.Hide();
			TitleScrn.optionsMenu.Show();
		}
	}
}
