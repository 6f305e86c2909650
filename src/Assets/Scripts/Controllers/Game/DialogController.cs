/*
 * Shows a speech bubble. The text is wrapped at 60 characters and revealed two characters at a
 * time through a task queue, and the background sprite is resized to fit each step. Init must run
 * first, because it looks up the Bg and Message children and hides the bubble. The timed show
 * methods register a countdown that FixedUpdate advances and that ends in Hide, which fades the
 * bubble out and only then clears the visible flag. While that flag is set,
 * ShowDialogTextAndRemoveOnTimer does nothing, whereas RewriteDialogTextAndRemoveOnTimer drops
 * pending timers and replaces the text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class DialogController : MonoBehaviour
    {
        private GameObject _clip;
        private GameObject _bg;
        private tk2dSlicedSprite _bgSliced;
        private tk2dSpriteAnimator _bgSlicedAnim;
        private tk2dTextMesh _message;
        private Renderer _messageRenderer;
        private TaskExecutor _taskExecutor = new TaskExecutor();
        private List<TimerCustom> _timerList = new List<TimerCustom>();
        private string _text;
        /// <summary>
        /// Set by ShowDialogText and cleared only when the Hide fade finishes, so it stays true for
        /// the whole fade.
        /// </summary>
        private bool _isDialogVisible = false;
        public Action Oncomplete;
        private Alpha alpha;
        /// <summary>
        /// Number of wrapped lines; SetDialogText uses it for the background height.
        /// </summary>
        private int _countLines;

        public DialogController()
        {
        }

        public void Init()
        {
            _clip = gameObject;
            _clip.SetActive(false);

            _bgSliced = GOManager.GetChildByName(_clip, "Bg").GetComponent<tk2dSlicedSprite>();
            _bgSliced.gameObject.active = true;

            _bgSlicedAnim = GOManager.GetChildByName(_clip, "Bg").GetComponent<tk2dSpriteAnimator>();

            _message = GOManager.GetChildByName(_clip, "Message").GetComponent<tk2dTextMesh>();
            _messageRenderer = _message.gameObject.GetComponent<Renderer>();

            _message.text = string.Empty;
            _message.Commit();
        }

        public void ShowDialogTextAndRemoveOnTimer(string tweenString, int delay = 150)
        {
            if (_isDialogVisible) return;

            Console.WriteLine(tweenString);

            ShowDialogText(tweenString);
            // Longer text stays up longer: with the default delay, a 20-character string gives a
            // count of 150 + 20*4 = 230.
            AddTimer(delay + tweenString.Length*4, Hide);
        }

        public void RewriteDialogTextAndRemoveOnTimer(string tweenString, int delay = 150)
        {
            // Emptying the list stops any earlier countdown from reaching its Hide, so only the
            // new one applies.
            DeleteTimers();
            ShowDialogText(tweenString);
            AddTimer(delay + tweenString.Length * 4, Hide);
        }

        public void ShowDialogText(string tweenString)
        {
            _clip.SetActive(true);
            _isDialogVisible = true;

            if (_bgSlicedAnim.GetClipByName("Bg") != null)
                _bgSlicedAnim.Play("Bg");

            var maxSymbols = 60;
            var lines = tweenString.Split(' ');
            _countLines = 0;

            StringBuilder newText = new StringBuilder();
            string line = string.Empty;
            foreach (var word in lines)
            {
                // A word starts a new line once the current line plus the word would pass 60
                // characters; line carries a trailing space from each appended word. If the first
                // word alone is over 60 characters, an empty line is emitted before it.
                if ((line + word).Length > maxSymbols)
                {
                    newText.AppendLine(line);
                    _countLines += 1;
                    line = string.Empty;
                }

                line += string.Format("{0} ", word);
            }

            if (line.Length > 0)
            {
                _countLines += 1;
                newText.AppendLine(line);
            }
            // TrimEnd removes the final newline and trailing space, so the length below counts
            // only visible text and the inner line breaks.
            tweenString = newText.ToString().TrimEnd();

            // Drops reveal steps still queued from a previous text so that the two texts do not
            // interleave.
            _taskExecutor.Clean();

            _message.text = string.Empty;
            _message.maxChars = tweenString.Length + 1;

            var middleLength = tweenString.Length/2;
            // Queues prefixes of length 2, 4 and so on; a 5-character text gets lengths 2 and 4,
            // and the final task shows all 5, which covers odd lengths.
            for (int i = 1; i <= middleLength; i++)
            {
                _taskExecutor.AddInstantTask(new TaskAction(SetDialogText, tweenString.Substring(0, i*2)), false);
            }
            _taskExecutor.AddInstantTask(new TaskAction(SetDialogText, tweenString), false);
        }


        public void Hide()
        {
            // A new Alpha is made on each call; its fade callback destroys it, clears the text,
            // deactivates the bubble and only then resets the visible flag.
            alpha = new Alpha(_clip);
            alpha.SetAlpha(1);
            alpha.OnFadeOut = () =>
                              {
                                  alpha.Destruct();
                                  SetDialogText(string.Empty);
                                  _clip.SetActive(false);
                                  _isDialogVisible = false;
                              };
            alpha.FadeOut(0, 20);
        }

        /// <summary>
        /// Releases the references, empties the timers and the queued reveal steps, destroys any
        /// fade helper, then destroys the bubble object itself.
        /// </summary>
        public void Destruct()
        {
            _message = null;
            _bgSliced = null;
            _timerList.Clear();
            _taskExecutor.Clean();

            if(alpha != null) alpha.Destruct();
            GOManager.Destroy(_clip);
        }

        private void PlaySound()
        {
           
        }

        private void SetDialogText(string text)
        {
            // Text is always shown upper-cased.
            _message.text = text.ToUpper();
            _bgSliced.gameObject.active = true;
            _message.Commit();

            // The background follows the rendered text: width is the text bounds plus 10 and
            // height is 11 per line, both scaled by 3, so 2 lines give a height of 66.
            Vector2 size = new Vector2(_messageRenderer.bounds.size.x + 10f, _countLines*11f)*3f;
            _bgSliced.dimensions = size;
        }

        /// <summary>
        /// Wraps the callback so that a null onComplete is skipped when the timer completes.
        /// </summary>
        private void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            var timer = new TimerCustom();
            timer.InitTimer(cnt, () =>
            {
                if (onComplete != null)
                    onComplete();

            }, nullAfterComplete);

            _timerList.Add(timer);
        }

        /// <summary>
        /// Each fixed step advances every registered timer in list order.
        /// </summary>
        public void FixedUpdate()
        {
            for (int iter = 0; iter < _timerList.Count; ++iter)
            {
                _timerList[iter].ProcessTimer();
            }
        }

        public void DeleteTimers()
        {
            _timerList.Clear();
        }
    }
}
