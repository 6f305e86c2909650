/*
 * Runs a pause menu: enabling it freezes game time with Time.timeScale = 0 and refreshes the score
 * display. OnContinue, OnRestart and OnExit set timeScale back to 1 as they resume, reload the
 * level or quit, and OnSoundOff toggles mute. The button array is sized from the names in the Menu
 * enum.
 */
using System.Linq;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Controllers.Game
{
	public class MenuManager : MonoBehaviour
	{
		private GameObject _bg;
		private int _selectedNum;
		/// <summary>
		/// One slot for each name in the Menu enum.
		/// </summary>
		private Button[] _buttons = new Button[System.Enum.GetNames(typeof(Menu)).Length];
		private int _digitCount = 5;
        private bool _updown=true;
        private GameObject[] digits;

        private GameObject _score;
        private int _highScore;
        private ScoreGui _scoreComp;

        private void OnEnable()
        {
            Time.timeScale = 0f;
            // The ScoreGui lookup happens only while no component is cached and the result is
            // reused; UpdateScore runs on every enable.
            if (_scoreComp == null)
            {
                _score = GameObjectManager.GOManager.GetChildByName(gameObject, "score_number");
                _scoreComp = _score.GetComponent<ScoreGui>();
            }
            if (_scoreComp!=null)
            {
                _scoreComp.UpdateScore();
            }
        }

        private void SelectButton(ref int num)
        {
            if (_selectedNum > _buttons.Length - 1)
			{
				_selectedNum = 0;
			}
			else if (_selectedNum < 0)
			{
				_selectedNum = _buttons.Length -1;
			}
            foreach (var item in _buttons)
            {
                item.Select(false);
            }
			_buttons[num].Select(true);
        }

		private int GetSelectButton()
		{
            for (var i=0;i< _buttons.Count();i++)
            {
				if(_buttons[i].IsSelected())
				{
					return i;
				}
            }
			// −10 is returned when no button reports itself selected.
			return -10;
		}

        public void OnContinue()
        {
            // Paused is cleared and timeScale restored together, undoing the freeze that OnEnable
            // applied.
            GameController.Instance.Paused = false;
            gameObject.SetActive(false);
            Time.timeScale = 1f;
        }

        public void OnRestart()
        {
			// timeScale is set back to 1 after the reload because OnEnable left it at 0.
			GameController.Instance.ReloadLevel(false);
            Time.timeScale = 1f;
        }

        public void OnSoundOff()
        {
            Debug.Log("Sound");
            GameController.SwitchMute();
        }
		
        public void OnExit()
        {
            Debug.Log("OnExit");
            Time.timeScale = 1f;
            Application.Quit();
            
        }


	}
}
