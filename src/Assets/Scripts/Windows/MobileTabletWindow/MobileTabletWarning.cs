/*
 * Drives a yes/no panel that asks whether to skip the tutorial. Its buttons are registered on the
 * owning window. Showing it hides the messenger's answer choices and fades the panel in, and
 * hiding fades it out and deactivates it when the fade ends. Confirming sets a dialogue variable,
 * runs a messenger script on chat 5 and removes that chat.
 */
using System;

using UnityEngine;

using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.FrameManager;

using Holoville.HOTween;
using PixelCrushers.DialogueSystem;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Windows.MobileTabletWindow
{
    public class MobileTabletWarning
    {
        /// <summary>
        /// Holds the last requested state and changes at once, although the fade takes 0.25
        /// seconds.
        /// </summary>
        public bool WarningShow;

        private GameObject _clip;
        private WindowBase _base;
        private MobileTabletMessenger _messenger;
        private UIPanel _warningPanel;
        private UILabel _warningLabel;
        private ButtonBase _warningYes;
        private ButtonBase _warningNo;

        public MobileTabletWarning(GameObject clip, WindowBase winBase, MobileTabletMessenger messenger)
        {
            _clip = clip;
            _base = winBase;
            _messenger = messenger;

            _warningPanel = _clip.GetComponent<UIPanel>();
            _warningLabel = GameObjectManager.GOManager.GetChildByName(_clip, "Message").GetComponent<UILabel>();
            _warningLabel.text = Lang.Transl("SkipTutorial").ToUpper();
            var ButtonYes = GameObjectManager.GOManager.GetChildByName(_clip, "ButtonYes");
            _warningYes = _base.AddButton(ButtonYes.GetComponent<UIButton>(), WarningYesPressed);
            _warningYes.SetLabel(Lang.Transl("yes").ToUpper());

            var ButtonNo = GameObjectManager.GOManager.GetChildByName(_clip, "ButtonNo");
            _warningNo = _base.AddButton(ButtonNo.GetComponent<UIButton>(), WarningNoPressed);
            _warningNo.SetLabel(Lang.Transl("no").ToUpper());

            // Starts hidden: the panel fades to alpha 0 and is deactivated when that fade
            // completes.
            ShowWarning(false);
        }

        public void ShowWarning(bool show)
        {
            WarningShow = show;
            if (show)
            {
                _messenger.AnswersHide();

                _warningPanel.gameObject.SetActive(true);
                // Killing the running tween first stops a pending fade-out from deactivating the
                // panel after it has just been shown again.
                HOTween.Kill(_warningPanel);
                HOTween.To(_warningPanel, 0.25f, new TweenParms().Prop("alpha", 1f).Ease(EaseType.EaseInQuint));
            }
            else
            {
                HOTween.Kill(_warningPanel);
                HOTween.To(_warningPanel, 0.25f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.EaseOutQuint).OnComplete(() =>
                {
                    _warningPanel.gameObject.SetActive(false);
                }));
            }
        }

        public void WarningYesPressed()
        {
            DialogueLua.SetVariable("SkipTutorial", true);
            _messenger.RunUserScript(5, 81);
            _messenger.RemoveChat(_messenger.GetChatById(5));

            ShowWarning(false);
        }

        public void WarningNoPressed()
        {
            ShowWarning(false);
        }

        internal void Destruct()
        {
            // Stops any fade so its completion callback does not touch the panel after teardown;
            // the clip is deactivated but not destroyed.
            HOTween.Kill(_warningPanel);
            if (_clip != null)
            {
                _clip.SetActive(false);
                _clip = null;
            }
        }
    }
}
