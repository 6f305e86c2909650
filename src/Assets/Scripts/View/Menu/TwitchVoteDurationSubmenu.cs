/*
 * Twitch vote duration picker over the same five strings, "01:00" to "03:00". It reads its start
 * value from GameOptionsController and writes the chosen one back with SetTwitchVoteDuration
 * followed by UpdateGameOptions. Left and right buttons step the value through PreviousValue and
 * NextValue.
 */
using App.Core.ButtonsManager;
using Assets.Scripts.Controllers.Engine;

namespace Assets.Scripts.View.Menu
{
	public class TwitchVoteDurationSubmenu : SubmenuContext
	{
		public TwitchVoteDurationSubmenu(UnityEngine.GameObject clip)
		{
			Init(clip);
		}

		public void Init(UnityEngine.GameObject clip)
		{
			InitChilds(clip);

			availableValueList.Add("01:00");
			availableValueList.Add("01:30");
			availableValueList.Add("02:00");
			availableValueList.Add("02:30");
			availableValueList.Add("03:00");

			// Must follow the list fill, because the lookup searches availableValueList.
			ReadCurrentValueFromGameOptions();
			SetNewLabel(currentValue.ToUpper());

			GestureButton left = new GestureButton(_menuButtonsGO[0], () => PreviousValue());
			_menuButtons.Add(left);
			GestureButton right = new GestureButton(_menuButtonsGO[1], () => NextValue());
			_menuButtons.Add(right);
		}


		protected override void ApplyChanges()
		{
			GameOptionsController.Instance.SetTwitchVoteDuration(currentValue);
			GameOptionsController.Instance.UpdateGameOptions();
		}


		public void ReadCurrentValueFromGameOptions()
		{
			// Exact string match; a stored "03:00" gives currentIndex 4. A value outside the list
			// leaves currentIndex and currentValue as they were.
			int i = 0;
			string value = GameOptionsController.Instance.GetTwitchVoteDuration();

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

		}
	}
}
