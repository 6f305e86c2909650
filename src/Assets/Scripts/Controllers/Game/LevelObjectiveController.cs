/*
 * Shows a level objective banner: Init finds the Bg and ObjectiveText children, puts the clip
 * under the game's GUI container and starts revealing the objective string. ShowObjectiveText
 * queues instant tasks on a TaskExecutor that show the string three characters at a time. It then
 * starts a pulsing alpha loop in which AnimateTextToShadow and AnimateTextToNormal start each
 * other from their fade callbacks. The _playTextAnimation flag is the only thing that ends that
 * loop, and Hide and Destruct clear it before fading out or destroying the clip. ShowObjectiveText
 * and Hide depend on fields that Init fills, so Init has to run first.
 */
using System;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class LevelObjectiveController : MonoBehaviour
    {
        private GameObject _clip;
        private tk2dCamera _camera;
        private GameObject _bg;
        private tk2dTextMesh _objectiveText;
        private string _text;
        private bool _completed;
        public Action Oncomplete;

        /// <summary>
        /// Holds the queued reveal steps; it is cleaned at the start of each ShowObjectiveText and
        /// in Destruct so leftover steps stop writing into the text mesh.
        /// </summary>
        private TaskExecutor _taskExecutor = new TaskExecutor();
        /// <summary>
        /// Gate for the pulse loop: each fade step checks it before starting, so clearing it ends
        /// the loop at the next callback.
        /// </summary>
        private bool _playTextAnimation;

        public void OnEnable()
        {
        }

        public void Init()
        {
            _clip = gameObject;
            _clip.SetActive(true);

            _bg = GOManager.GetChildByName(_clip, "Bg");
            _objectiveText = GOManager.GetChildByName(_clip, "ObjectiveText").GetComponent<tk2dTextMesh>();
            // Cleared and committed before the reveal so text left in the mesh is not shown while
            // the steps run.
            _objectiveText.text = string.Empty;
            _objectiveText.Commit();
            _camera = FindObjectOfType<tk2dCamera>();

            // Has to be true before ShowObjectiveText is called, or AnimateTextToShadow returns at
            // once and the pulse never starts.
            _playTextAnimation = true;

            _bg.SetActive(true);

            ShowObjectiveText("Objective: kill them all!");

            GOManager.SetParent(GameController.Instance.GuiContainer, _clip, false);
            GOManager.SetZ(_clip, 0f, true);

            transform.localScale = Vector3.one;
        }

        public void ShowObjectiveText(string tweenString)
        {
            _taskExecutor.Clean();

            _objectiveText.text = string.Empty;
            // One more than the full length, so the mesh can hold the last and longest step.
            _objectiveText.maxChars = tweenString.Length + 1;
            // Example: a 25-character string gives 25 / 3 = 8 steps showing prefixes of 3, 6, … 24
            // characters, and the task added after the loop shows all 25. When the length is a
            // multiple of three, the last prefix and the full string are the same text.
            var textLength = tweenString.Length / 3;
            for (var i = 1; i <= textLength; i++)
            {
                _taskExecutor.AddInstantTask(new TaskAction((SetDialogText), tweenString.Substring(0, i * 3)), false);
            }
            _taskExecutor.AddInstantTask(new TaskAction((SetDialogText), tweenString), false);

            AnimateTextToShadow();
        }

        public void Hide()
        {
            // Cleared first so the running pulse stops at its next callback instead of starting
            // new faders on the text.
            _playTextAnimation = false;
            var fader = new Alpha(_clip);
            fader.SetAlpha(1.0);
            fader.OnFadeOut = () =>
            {
                fader.Destruct();
                // Destruct may have destroyed the clip before the fade ends; Unity's overloaded
                // null check on destroyed objects makes this guard skip it.
                if (_clip != null)
                {
                    _clip.SetActive(false);
                }
            };
            fader.FadeOut(0, 20, 100);
        }

        public void Destruct()
        {
            _camera = null;
            _objectiveText = null;
            // Stops the pulse, whose pending callbacks would otherwise build faders on
            // _objectiveText after it has been nulled.
            _playTextAnimation = false;
            _taskExecutor.Clean();
            GOManager.Destroy(_bg);
            GOManager.Destroy(_clip);
        }

        private void PlaySound()
        {
        }

        private void AnimateTextToShadow()
        {
            if (!_playTextAnimation)
            {
                return;
            }
            var fader = new Alpha(_objectiveText.gameObject);
            fader.SetAlpha(1.0);
            // Each finished fade destroys its own Alpha and then starts the opposite fade, so one
            // fader at a time drives the text.
            fader.OnFadeOut = () =>
            {
                fader.Destruct();
                AnimateTextToNormal();
            };
            fader.FadeOut(0.5, 20, 00);
        }

        private void AnimateTextToNormal()
        {
            if (!_playTextAnimation)
            {
                return;
            }
            var fader = new Alpha(_objectiveText.gameObject);
            fader.SetAlpha(.5);
            fader.OnFadeIn = () =>
            {
                fader.Destruct();
                AnimateTextToShadow();
            };
            fader.FadeIn(1.0, 20, false);
        }

        private void SetDialogText(string text)
        {
            // Every step is upper-cased, so the shown text differs in case from the string passed
            // in.
            _objectiveText.text = text.ToUpper();
            _objectiveText.Commit();
        }
    }
}
