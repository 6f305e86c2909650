/*
 * Shows a title one letter at a time, optionally followed by a score block, then waits for input.
 * PlayString looks up the clip's children, maps each title character to a child object with that
 * name, and calls PlayAnimation. Each letter's scale tween ends in PlaySound, which calls
 * PlayAnimation again, so the letters appear in order with a camera shake for each. The score
 * tween then resets the camera and re-enters the sequence once more. The last pass starts a timer
 * whose callback fires Oncomplete and sets _completed; after that, FixedUpdate fires
 * OncompleteAndPressButton on the first key or button press.
 */
namespace Assets.Scripts.Controllers.Game
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core;
    using Core.FrameManager;
    using Core.GameObjectManager;
    using Core.TaskManager;
    using Assets.Scripts.Npc;
    using InControl;
    using UnityEngine;

    public class WordsGuiManager :MonoBehaviour
    {
        private GameObject _clip;
        private tk2dCamera _camera;
        private GameObject _bg;
        private GameObject[] _charImgs;
        private string _chars = "BUSTED";

        /// <summary>
        /// Index of the next letter for PlayAnimation; it is incremented but never reset in this
        /// class.
        /// </summary>
        private int _count;

        private int _digitCount = 5;

        private GameObject[] _digits;
        private GameObject _score;
        private int _highScore;

        private List<TimerCustom> _timerList = new List<TimerCustom>();

        /// <summary>
        /// Set by the timer callback built in AddTimer; until then FixedUpdate ignores key and
        /// button input.
        /// </summary>
        private bool _completed;

        public Action Oncomplete;
        /// <summary>
        /// Invoked at most once, because FixedUpdate clears it after the first press that follows
        /// completion.
        /// </summary>
        public Action OncompleteAndPressButton;

        TaskExecutor taskManager = new TaskExecutor();

        /// <summary>
        /// Cleared by ScoreAnimation so the score is shown only once and the next PlayAnimation
        /// pass reaches the timer branch.
        /// </summary>
        private bool _playScore = true;

        private int _shift;
        private int _loop;

        private Vector3 _position;
        private bool isMoved;

        /// <summary>
        /// Must run before TitleInit, ScoreInit and SetContinueMessage, which all read _clip; the
        /// camera is the first tk2dCamera found in the scene.
        /// </summary>
        public void Init()
        {
            _clip = gameObject;
            _bg = _clip.GetChildByName("Bg");
            _camera = FindObjectOfType<tk2dCamera>();
            _bg.SetActive(true);
        }

        /// <summary>
        /// If the clip has no "score" child, _score stays null, so PlayAnimation skips the score
        /// phase and Destruct skips the digits.
        /// </summary>
        private void ScoreInit(int score)
        {
            _score = _clip.GetChildByName("score");
            if (_score == null)
            {
                return;
            }
            // Hidden here and revealed only by ScoreAnimation.
            _score.SetActive(false);
            _highScore = score;
            _digits = new GameObject[_digitCount];

            _digits[0] = _score.GetChildByName("digit0");
            _digits[1] = _score.GetChildByName("digit1");
            _digits[2] = _score.GetChildByName("digit2");
            _digits[3] = _score.GetChildByName("digit3");
            _digits[4] = _score.GetChildByName("digit4");

            for (int i = 0; i < _digitCount; i++)
            {
                _digits[i] = _score.GetChildByName("digit" + i);
                _digits[i].SetActive(true);
            }
        }

        private void TitleInit(string title)
        {
            _chars = title;

            // Letter objects are found by name, so a repeated last letter gets a lower-case name
            // and resolves to a different child than the earlier one; for example "DEAD" looks up
            // D, E, A, d.
            if (_chars == "DEAD")
            {
                _chars = "DEAd";
            }

            if (_chars == "YBILI")
            {
                _chars = "YBILi";
            }

            _charImgs = new GameObject[_chars.Length];

            // Every character needs a child of the same name under the clip; the letters start
            // hidden until CharAnimation shows them.
            for (int i = 0; i < _chars.Length; i++)
            {
                _charImgs[i] = _clip.GetChildByName(_chars[i].ToString());
                _charImgs[i].SetActive(false);
            }
        }

        public void PlayString(string message)
        {
            Init();
            TitleInit(message);
            PlayAnimation();
        }

        public void PlayString(string message, int score)
        {
            Init();
            TitleInit(message);
            ScoreInit(score);
            PlayAnimation();
        }

        /// <summary>
        /// Wraps onComplete (null is allowed) so the manager also marks itself completed; the timer
        /// advances only through the ProcessTimer calls in FixedUpdate.
        /// </summary>
        public void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            var timer = new TimerCustom();
            timer.InitTimer(cnt, () =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }
                _completed = true;
            }, nullAfterComplete);
            _timerList.Add(timer);
        }

        public void FixedUpdate()
        {
            for (var i = 0; i < _timerList.Count; i++)
            {
                _timerList[i].ProcessTimer();
            }

            if (_completed)
            {
                // Input.anyKey covers keyboard and mouse, and the InControl check covers the
                // active input device.
                if (Input.anyKey || InputManager.ActiveDevice.AnyButton)
                {
                    if (OncompleteAndPressButton != null)
                    {
                        OncompleteAndPressButton();
                        OncompleteAndPressButton = null;
                    }
                }
            }
        }

        /// <summary>
        /// Tween completion callback that moves the sequence forward by re-entering PlayAnimation.
        /// </summary>
        private void PlaySound()
        {
            PlayAnimation();
        }

        /// <summary>
        /// Returns max/2 plus a random offset in [0, max), set to zero when even and negated when
        /// divisible by 3; for max = 10 the base range is 5..14, so 6 gives 0, 9 gives -9 and 7
        /// stays 7, while an odd max leaves a .5 fraction that matches neither branch.
        /// </summary>
        private float Rnd(int max)
        {
            double rnd = max / 2d + new System.Random().Next(max);
            if ((rnd % 2) == 0)
            {
                rnd = 0;
            }
            else if ((rnd % 3) == 0)
            {
                rnd *= -1;
            }

            return (float)rnd;
        }

        /// <summary>
        /// Advances one step per call, driven by tween callbacks: the next letter, then the score
        /// if present and not yet shown, then the closing timer.
        /// </summary>
        private void PlayAnimation()
        {
            if (_count < _charImgs.Length)
            {
                CharAnimation(_charImgs[_count]);
                _count++;
                CameraShake(10, 5);
            }
            else if (_playScore && _score != null)
            {
                ScoreAnimation(_score);
            }
            else
            {
                // Runs once all letters (and any score) are shown: a short timer then calls
                // Oncomplete and allows the continue input.
                AddTimer(1, Oncomplete);
            }
        }

        #region Test Animation

        /// <summary>
        /// Tweens the camera over 0.1 s to a random local offset, each axis an integer from -10 to
        /// 9 because the integer Range excludes its maximum; local z goes to 0.
        /// </summary>
        private void CameraShake()
        {
            Holoville.HOTween.HOTween.To(
                _camera.transform, 0.1f, new Holoville.HOTween.TweenParms()
                    .Prop("localPosition", new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 0))
                    .Ease(Holoville.HOTween.EaseType.Linear));
        }

        /// <summary>
        /// Sets the world position only; unlike RestoreDefaultCamera it leaves ZoomFactor
        /// unchanged.
        /// </summary>
        public void RestoreDefaultCameraPosition()
        {
            _camera.transform.position = new Vector3(0f, 0f, -10);
        }

        /// <summary>
        /// Records the shift and loop values and the moved flag, then starts a single shake tween.
        /// </summary>
        private void CameraShake(int shift, int loop)
        {
            _shift = shift;
            _loop = loop;
            isMoved = true;
            CameraShake();
        }

        /// <summary>
        /// Shows the letter and tweens its scale from 25 larger in x and y (the relative flag) back
        /// to its placed scale over 0.2 s; on completion the sequence advances.
        /// </summary>
        private void CharAnimation(GameObject ch)
        {
            ch.SetActive(true);
            Holoville.HOTween.HOTween.From(ch.transform, 0.2f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(25, 25, 0), true).Ease(Holoville.HOTween.EaseType.EaseInOutSine).OnComplete(PlaySound));
        }

        private void ScoreAnimation(GameObject score)
        {
            score.SetActive(true);
            Holoville.HOTween.HOTween.From(score.transform, 0.2f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(5, 5, 0), true).Ease(Holoville.HOTween.EaseType.EaseInOutSine).OnComplete(onCompleteAnimations));
            _playScore = false;
        }

        /// <summary>
        /// Runs after the score tween, putting the camera back at (0, 0, -10) with zoom 1 before
        /// the final PlayAnimation pass adds the closing timer.
        /// </summary>
        private void onCompleteAnimations()
        {
            RestoreDefaultCamera();
            PlaySound();
        }

        /// <summary>
        /// Needs a prior PlayString, since _charImgs is read without a check; the clip itself is
        /// destroyed last, after its children.
        /// </summary>
        public void Destruct()
        {
            GOManager.Destroy(_bg);
            for (int i = 0; i < _charImgs.Count(); i++)
            {
                GOManager.Destroy(_charImgs[i]);
            }
            if (_score != null)
            {
                for (int i = 0; i < _digitCount; i++)
                {
                    GOManager.Destroy(_digits[i]);
                }
                GOManager.Destroy(_score);
            }
            GOManager.Destroy(_clip);
        }
        #endregion Test Animation

        /// <summary>
        /// Moves the camera by delta along x when axis is below 0.5 and along y otherwise, and
        /// zooms in 1% per call; TweenFro moves back by the same delta without touching zoom.
        /// </summary>
        private void TweenTo(float axis, int delta)
        {
            if (axis < 0.5f)//x axis
            {
                _camera.transform.localPosition = new Vector3(_camera.transform.localPosition.x + delta, _camera.transform.localPosition.y, _camera.transform.localPosition.z);
            }
            else //y axis
            {
                _camera.transform.localPosition = new Vector3(_camera.transform.localPosition.x, _camera.transform.localPosition.y + delta, _camera.transform.localPosition.z);
            }

            _camera.ZoomFactor *= 1.01f;
        }

        private void TweenFro(float axis, int delta)
        {
            if (axis < 0.5f)//x axis
            {
                _camera.transform.localPosition = new Vector3(_camera.transform.localPosition.x - delta, _camera.transform.localPosition.y, _camera.transform.localPosition.z);
            }
            else //y axis
            {
                _camera.transform.localPosition = new Vector3(_camera.transform.localPosition.x, _camera.transform.localPosition.y - delta, _camera.transform.localPosition.z);
            }
        }

        private void RestoreDefaultCamera()
        {
            _camera.transform.localPosition = new Vector3(0f, 0f, -10);
            _camera.ZoomFactor = 1;
        }

        public void SetContinueMessage(string text)
        {
            var textLabel = _clip.GetChildByName("ContinueText");
            var componentTextMesh = textLabel.GetComponent<tk2dTextMesh>();
            componentTextMesh.text = text;
            // Commit makes tk2dTextMesh rebuild its mesh so the new text is shown.
            componentTextMesh.Commit();
        }
    }
}
