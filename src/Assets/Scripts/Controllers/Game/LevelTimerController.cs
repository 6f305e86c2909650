/*
 * Counts down a level time limit and shows it as MM:SS in paired text and shadow meshes. Start
 * caches the child meshes, localizes the title, records the component as the static Instance and
 * hides the object. A caller then uses one of the SetLevelTimer overloads to store the seconds and
 * a callback and to show the timer. Update subtracts frame time, redraws the digits and calls the
 * callback when the whole-second part reaches zero, after which the guard at its top stops the
 * ticking. The static setters go through _instance, so they rely on Start having run.
 */
using System;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;
using Localization = Assets.Scripts.Core.Localization;

namespace Assets.Scripts.Controllers.Game
{
    public class LevelTimerController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start, so Instance and both SetLevelTimer overloads see null until this
        /// component has started.
        /// </summary>
        private static LevelTimerController _instance;

        private GameObject _timer;

        private tk2dTextMesh _minText;
        private tk2dTextMesh _minShadow;

        private tk2dTextMesh _separatorText;
        private tk2dTextMesh _separatorShadow;


        private tk2dTextMesh _secText;
        private tk2dTextMesh _secShadow;

        private GameObject _title;
        private tk2dTextMesh _titleText;
        private tk2dTextMesh _titleShadow;

        private Action _onComplete;
        /// <summary>
        /// Seconds left, as a float; Update stops changing it once its floor is 0.
        /// </summary>
        private float _timeRemaining;

        // Use this for initialization
        void Start()
        {
            _instance = this;
            _title = GameObjectManager.GOManager.GetChildByName(gameObject, "Title");

            _titleText = GameObjectManager.GOManager.GetChildByName(_title, "TitleText").GetComponent<tk2dTextMesh>();
            _titleShadow = GameObjectManager.GOManager.GetChildByName(_title, "TitleShadow").GetComponent<tk2dTextMesh>();

            _titleText.text = Localization.Lang.Transl("time").ToUpper() + ':';
            _titleShadow.text = _titleText.text;
            _timer = GameObjectManager.GOManager.GetChildByName(gameObject, "Timer");

            _minText = GameObjectManager.GOManager.GetChildByName(_timer, "MinText").GetComponent<tk2dTextMesh>();
            _minShadow = GameObjectManager.GOManager.GetChildByName(_timer, "MinShadow").GetComponent<tk2dTextMesh>();

            _separatorText = GameObjectManager.GOManager.GetChildByName(_timer, "SeparatorText").GetComponent<tk2dTextMesh>();
            _separatorShadow = GameObjectManager.GOManager.GetChildByName(_timer, "SeparatorShadow").GetComponent<tk2dTextMesh>();


            _secText = GameObjectManager.GOManager.GetChildByName(_timer, "SecText").GetComponent<tk2dTextMesh>();
            _secShadow = GameObjectManager.GOManager.GetChildByName(_timer, "SecShadow").GetComponent<tk2dTextMesh>();
            // Hidden until SetLevelTimer activates it; Unity does not call Update on an inactive
            // object, so the countdown does not run until then.
            gameObject.SetActive(false);
        }

        public static LevelTimerController Instance
        {
            get { return _instance; }
        }

        private void SetMinutes(int min)
        {
            // The "00" format pads to two digits; a value above 99 still prints in full.
            _minText.text = min.ToString("00");
            _minShadow.text = min.ToString("00");
        }

        private void SetSeconds(int sec)
        {
            _secText.text = sec.ToString("00");
            _secShadow.text = sec.ToString("00");
        }

        private void ShowSeparator(bool show)
        {
            _separatorText.gameObject.SetActive(show);
            _separatorShadow.gameObject.SetActive(show);
        }

        private void ChangeStateSeparator()
        {
            // Flips each separator mesh from its own current state, so text and shadow stay in
            // step only if they started in step.
            _separatorText.gameObject.SetActive(!_separatorText.gameObject.active);
            _separatorShadow.gameObject.SetActive(!_separatorShadow.gameObject.active);
        }

        private void ShowTime(int min, int sec)
        {
            SetMinutes(min);
            SetSeconds(sec);
        }

        private void ShowTime(float floatSec)
        {
            // Example: 125.7 seconds gives min = 2 and sec = floor(125.7 − 120) = 5, shown as
            // 02:05.
            var min = Mathf.FloorToInt(floatSec / 60);
            var sec = Mathf.FloorToInt(floatSec - min * 60);
            ShowTime(min, sec);
        }

        public static void SetLevelTimer(int min, int sec, Action onComplete)
        {
            _instance._onComplete = onComplete;
            _instance.gameObject.SetActive(true);
            // Example: SetLevelTimer(1, 30, cb) stores 90 seconds. onComplete may be null, and
            // Update checks for that before calling it.
            _instance._timeRemaining = min * 60 + sec;
        }

        public static void SetLevelTimer(int secs, Action onComplete)
        {
            _instance._onComplete = onComplete;
            _instance.gameObject.SetActive(true);
            _instance._timeRemaining = secs;
        }

        public void Update()
        {
            // Any time under one second counts as finished, so a timer that was never set, or was
            // set to 0, does not tick or call back.
            if (Mathf.FloorToInt(_timeRemaining) == 0)
            {
                return;
            }
            _timeRemaining -= Time.deltaTime;
            ShowTime(_timeRemaining);
            // Fires on the frame the floor first reaches 0; from the next frame the guard above
            // returns early, so this point is not reached again for that countdown.
            if (Mathf.FloorToInt(_timeRemaining) == 0 && _onComplete != null)
            {
                _onComplete();
            }
        }
    }
}
