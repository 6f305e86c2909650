/*
 * Shows an animated typing indicator: a label whose text cycles through zero to three trailing
 * dots while it is visible, and a widget that slides and fades in or out. ShowTyping restarts the
 * matching prebuilt tween sequence, ChangeText is driven from FrameCreator's late update, and
 * Destruct unhooks that callback and kills both sequences.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.FrameManager;

using UnityEngine;

using Holoville.HOTween;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Windows.MobileTabletWindow
{
    public class MobileTabletTypeIcon
    {
        private GameObject _clip;

        private UIWidget _widget;
        private UILabel _message;

        private Sequence _show;
        private Sequence _hide;

        private int _cnt = 0;
        /// <summary>
        /// Default text, replaced in the constructor by the translated "typing" string.
        /// </summary>
        private string _typing = "typing";

        public MobileTabletTypeIcon(GameObject clip)
        {
            _clip = clip;

            _widget = _clip.GetComponent<UIWidget>();
            _message = GameObjectManager.GOManager.GetChildByName(_clip, "Message").GetComponent<UILabel>();

            _cnt = 0;
            // IsShow is set to true first so that ShowTyping(false) below gets past its same-state
            // check and runs the hide sequence, leaving the icon hidden at start.
            IsShow = true;

            _typing = Lang.Transl("typing");

            InitTween();
            ShowTyping(false);

            // Registers ChangeText with FrameCreator's late update with a 0.2 argument; Destruct
            // removes it again.
            FrameCreator.AddLateUpdate(ChangeText, 0.2f, false);
        }

        public bool IsShow { get; private set; }

        private void InitTween()
        {
            // Sequences are kept after they complete (autoKillOnComplete false) so each can be
            // restarted on every show or hide; show moves to x 40 and fades to alpha 1, and hide
            // moves to x -15 and fades to 0.
            _show = new Sequence { autoKillOnComplete = false, id = "MobileTabletTypeIcon _show" };
            _show.Insert(0f, HOTween.To(_widget.transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(40, -315, 0)).Ease(EaseType.EaseOutCubic)));
            _show.Insert(0f, HOTween.To(_widget, 0.25f, new TweenParms().Prop("alpha", 1f).Ease(EaseType.EaseInCubic)));

            _hide = new Sequence { autoKillOnComplete = false, id = "MobileTabletTypeIcon _hide" };
            _hide.Insert(0f, HOTween.To(_widget.transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(-15, -315, 0)).Ease(EaseType.EaseInCubic)));
            _hide.Insert(0f, HOTween.To(_widget, 0.25f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.EaseOutCubic)));
        }

        private void ChangeText()
        {
            // Frozen while hidden, so the dot count resumes where it stopped.
            if (!IsShow)
                return;

            // Counter runs from 0 to 3 and then wraps: 0 gives "typing", 3 gives "typing...", and
            // the next call starts again with no dots.
            if (_cnt > 3)
                _cnt = 0;

            switch (_cnt)
            {
                case 0:
                    {
                        _message.text = _typing;
                        break;
                    }
                case 1:
                    {
                        _message.text = _typing + ".";
                        break;
                    }
                case 2:
                    {
                        _message.text = _typing + "..";
                        break;
                    }
                case 3:
                    {
                        _message.text = _typing + "...";
                        break;
                    }
            }

            _cnt++;
        }

        public void ShowTyping(bool show)
        {
            // A call with the current state does nothing, so a running sequence is not restarted.
            if (show == IsShow)
                return;

            IsShow = show;

            // Pauses both sequences before the opposite sequence starts, so the two do not
            // fight over alpha.
            _show.Pause();
            _hide.Pause();

            if (show)
                _show.Restart();
            else
                _hide.Restart();
        }

        public void Destruct()
        {
            FrameCreator.RemoveLateUpdate(ChangeText);
            _show.Kill();
            _hide.Kill();

            _clip = null;
        }
    }
}
