/*
 * Lets the player step through five fixed Twitch pause durations, from "01:00" to "03:00", and
 * save the choice to the game options. Init fills the list before reading the stored value,
 * because the lookup searches that list. The left and right buttons call PreviousValue and
 * NextValue. ApplyChanges writes currentValue back and then calls UpdateGameOptions.
 */
using App.Core.ButtonsManager;
using Assets.Scripts.Controllers.Engine;

namespace Assets.Scripts.View.Menu
{
	public class TwitchPauseDurationSubmenu : SubmenuContext
	{

		public TwitchPauseDurationSubmenu(UnityEngine.GameObject clip)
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

			ReadCurrentValueFromGameOptions();
			SetNewLabel(currentValue.ToUpper());

			GestureButton left = new GestureButton(_menuButtonsGO[0], () => PreviousValue());
			_menuButtons.Add(left);
			GestureButton right = new GestureButton(_menuButtonsGO[1], () => NextValue());
			_menuButtons.Add(right);
		}


		protected override void ApplyChanges()
		{
			GameOptionsController.Instance.SetTwitchPauseDuration(currentValue);
			GameOptionsController.Instance.UpdateGameOptions();
		}


		public void ReadCurrentValueFromGameOptions()
		{
			// Linear search that keeps its own counter i as the index; for example, a stored
			// "02:00" gives currentIndex 2. If nothing matches, currentIndex and currentValue keep
			// the values they already had.
			int i = 0;
			string value = GameOptionsController.Instance.GetTwitchPauseDuration();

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
