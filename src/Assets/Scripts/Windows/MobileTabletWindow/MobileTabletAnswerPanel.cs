/*
 * Drives the answer strip under a tablet chat: four dialogue-choice slots plus a reward and an
 * exit button, shown and hidden with a slide-and-fade. The constructor finds the child buttons,
 * registers them with the window, builds two reusable HOTween sequences and then runs the hide
 * path. Callers lay out the choices with PrepareAnswerButtons and bind buttons with the
 * Init*ButtonAction methods. A click turns off the answer colliders and hides the strip, which
 * clears every button action, before the bound follow-up runs. IsAnswersShow is the flag that
 * AnswersShow and AnswersHide check and set, and the message scroll panel's bottom anchor is
 * resized to match it.
 */
using System;
using Assets.Dialogue_System.TestDialogs;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core;
using Assets.Scripts.Workshop;
using UnityEngine;
using Holoville.HOTween;
using PixelCrushers.DialogueSystem;

namespace Assets.Scripts.Windows.MobileTabletWindow
{
    public class MobileTabletAnswerPanel
    {
        private GameObject _clip;
        private WindowBase _base;
        private MobileTabletMessenger _messenger;

        private UIPanel _answerPanel;
        private UIPanel _scrollMessPanel;

        private Sequence _answerIn;
        private Sequence _answerOut;

        /// <summary>
        /// Starts true so the HideAnswersButtons call in the constructor goes through the real hide
        /// path instead of returning at the early-out in AnswersHide.
        /// </summary>
        public bool IsAnswersShow = true;

        /// <summary>
        /// The three arrays below share one index, slot 0–3, matching the children "ButtonAnswer1"
        /// to "ButtonAnswer4".
        /// </summary>
        private ButtonBase[] _buttonsAnswer;
        private UISprite[] _buttonsBorders;
        private ButtonBase _buttonReward;
        private ButtonBase _buttonExit;
        private BoxCollider[] _buttonsAnswerColliders;

        public MobileTabletAnswerPanel(GameObject clip, WindowBase winBase, MobileTabletMessenger messenger)
        {
            _clip = clip;
            _base = winBase;
            _messenger = messenger;
            _answerPanel = _clip.GetComponent<UIPanel>();
            _scrollMessPanel = _messenger.GetMessScrollPanel();

            _buttonsAnswer = new ButtonBase[4];
            _buttonsAnswerColliders = new BoxCollider[4];
            _buttonsBorders = new UISprite[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject buttonAnswer =
                    GOManager.GetChildByName(_answerPanel.gameObject, ("ButtonAnswer" + (i + 1)));
                _buttonsAnswerColliders[i] = buttonAnswer.GetComponent<BoxCollider>();
                _buttonsBorders[i] = GOManager.GetChildByName(buttonAnswer, "Border2").GetComponent<UISprite>();

                _buttonsAnswer[i] = _base.AddButton(buttonAnswer.GetComponent<UIButton>(), null, "button");

                _buttonsAnswer[i].ShowBorder(false);
                // Copy of the loop variable so each hover lambda captures its own slot rather than
                // the final value of i.
                int localI = i;
                _buttonsAnswer[i].SetHoverEnter(() => { _buttonsAnswer[localI].ShowBorder(true); });
                _buttonsAnswer[i].SetHoverExit(() => { _buttonsAnswer[localI].ShowBorder(false); });
            }

            GameObject buttonReward = GOManager.GetChildByName(_answerPanel.gameObject, "ButtonReward");
            _buttonReward = _base.AddButton(buttonReward.GetComponent<UIButton>(), null, "button");

            GameObject buttonExit = GOManager.GetChildByName(_answerPanel.gameObject, "ButtonExit");
            _buttonExit = _base.AddButton(buttonExit.GetComponent<UIButton>(), null, "button");

            // Must run before HideAnswersButtons, because AnswersHide restarts _answerOut.
            InitTween();

            HideAnswersButtons();
        }

        private void InitTween()
        {
            // autoKillOnComplete is false so the sequence survives completion and Restart can
            // replay it on every show.
            _answerIn = new Sequence {autoKillOnComplete = false, id = "MobileTabletMessenger _answerIn"};
            // Both tweens are inserted at time 0 and run together: the panel slides to y -220 in
            // 0.2 s while alpha rises to 1 in 0.3 s.
            _answerIn.Insert(0,
                    HOTween.To(_answerPanel.transform, 0.2f,
                        new TweenParms()
                            .Prop("localPosition", new Vector3(-610, -220, 0))
                            .Ease(EaseType.EaseInQuad)
                    ));
            _answerIn.Insert(0,
                HOTween.To(_answerPanel, 0.3f,
                    new TweenParms()
                        .Prop("alpha", 1f)
                        .Ease(EaseType.EaseInQuad)
                    )
            );

            // Mirror of the show sequence: slides down to y -350 and fades to 0, and IsAnswersShow
            // is cleared only when the 0.3 s fade completes.
            _answerOut = new Sequence { autoKillOnComplete = false, id = "MobileTabletMessenger _answerOut" };
            _answerOut.Insert(0,
                    HOTween.To(_answerPanel.transform, 0.2f,
                        new TweenParms()
                            .Prop("localPosition", new Vector3(-610, -350, 0))
                            .Ease(EaseType.EaseInQuad)
                    ));
            _answerOut.Insert(0,
                HOTween.To(_answerPanel, 0.3f,
                    new TweenParms()
                        .Prop("alpha", 0f)
                        .Ease(EaseType.EaseOutQuad)
                        .OnComplete(() =>
                        {
                            // Until this runs the flag stays true, so AnswersShow called during
                            // the fade-out returns at its guard.
                            IsAnswersShow = false;
                        })
                    )
            );
        }

        public void AnswersShow()
        {
            // Already shown: no collider, resize or tween work is repeated.
            if (IsAnswersShow) return;
            IsAnswersShow = true;
            ActivateAnswerColliders(true);
            ResizeMessScrollView(true);

            // Stops tweens on the panel before the show sequence is replayed from its start.
            HOTween.Kill(_answerPanel);
            _answerIn.Restart();
        }

        public void AnswersHide(Action onComplete)
        {
            if (!IsAnswersShow)
            {
                onComplete?.Invoke();
                return;
            }

            // The deferred task shrinks the message view only if IsAnswersShow is false by the
            // time it runs, which is set when the fade-out completes.
            FrameCreator.AddDelayedTask(() => { if (!IsAnswersShow) ResizeMessScrollView(false); }, 3, "AnswersHide");
            HOTween.Kill(_answerPanel);
            _answerOut.Restart();
            // onComplete is called at once, not after the hide animation ends.
            onComplete?.Invoke();
        }

        private void ResizeMessScrollView(bool showedAnswer)
        {
            // Tweens the scroll panel's bottom anchor offset over 0.175 s: 62 when answers are
            // shown, leaving room for the strip, and -32 when they are hidden.
            HOTween.To(_scrollMessPanel.bottomAnchor,
                0.175f,
                new TweenParms()
                    .Prop("absolute", showedAnswer ? 62 : -32)
                    .Ease(EaseType.EaseOutQuad)
                    .Id("ResizeMessScrollView")
                    .OnUpdate(() =>
                    {
                        // The tween is tagged "ResizeMessScrollView" and checks the panel on every
                        // update.
                        if (_scrollMessPanel == null) HOTween.Kill(_scrollMessPanel);
                    })
            );
            // Runs when the tween starts, not when it finishes.
            _messenger.UpdateScrollMessBar();
        }

        /// <summary>
        /// onComplete runs inside AnswersHide, before the actions below are cleared. The answer
        /// buttons keep their active state and only lose their actions, while the reward and exit
        /// buttons are also deactivated.
        /// </summary>
        public void HideAnswersButtons(Action onComplete = null)
        {
            AnswersHide(onComplete);

            foreach (ButtonBase buttonAnswer in _buttonsAnswer)
            {
                buttonAnswer.SetAction(null);
            }

            _buttonReward.SetAction(null);
            if (_buttonReward.GetButtonComp() != null)
                _buttonReward.GetButtonComp().gameObject.SetActive(false);

            _buttonExit.SetAction(null);
            if (_buttonExit.GetButtonComp() != null)
                _buttonExit.GetButtonComp().gameObject.SetActive(false);
        }

        /// <summary>
        /// The label comes from the entry field named after the current localisation. A click hides
        /// the strip, then runs the entry's script, opens the reward cards from the player's
        /// rewards and removes the chat.
        /// </summary>
        public void InitRewardButtonAction(int convId, DialogueEntry entry)
        {
            _buttonReward.SetLabel(DataBaseSyncController.TryGetDiagFieldValue(entry, Localisator.Localisation.ToString()));
            _buttonReward.GetButtonComp().gameObject.SetActive(true);
            _buttonReward.SetAction(delegate ()
            {
                ActivateAnswerColliders(false);

                HideAnswersButtons(() =>
                {
                    RunUserScript(convId, entry.id);
                    WindowsController.Instance.MobileTabletWindow
                        .ShowRewardCards(PlayerDataController.GetRewardsList());
                    _messenger.RemoveChat(_messenger.GetChatById(convId));
                });
            });
        }

        public void InitExitButtonAction(int convId, DialogueEntry entry)
        {
            _buttonExit.SetLabel(DataBaseSyncController.TryGetDiagFieldValue(entry, Localisator.Localisation.ToString()));
            _buttonExit.GetButtonComp().gameObject.SetActive(true);
            _buttonExit.SetAction(delegate ()
            {
                ActivateAnswerColliders(false);
                // Unlike the reward button, the script runs here before the hide starts rather
                // than in its callback.
                RunUserScript(convId, entry.id);

                HideAnswersButtons(() => _messenger.RemoveChat(_messenger.GetChatById(convId)));
            });
        }

        /// <summary>
        /// buttonId picks the slot, so a value outside 0–3 throws when the array is indexed.
        /// </summary>
        public void InitDiagButtonAction(int buttonId, int convId, DialogueEntry entry)
        {
            ButtonBase curButton = _buttonsAnswer[buttonId];
            curButton.SetLabel(DataBaseSyncController.TryGetDiagFieldValue(entry, Localisator.Localisation.ToString()));
            curButton.GetButtonComp().gameObject.SetActive(true);

            curButton.SetAction(delegate ()
            {
                ActivateAnswerColliders(false);

                HideAnswersButtons(() =>
                {
                    _messenger.ConstructMessage(convId, entry.id, true);
                });
                // Runs on click, without waiting for the hide callback.
                WindowsController.Instance.ObjectiveWindow.ClearCompleteAndFailed();
            });
        }

        /// <summary>
        /// Looks the entry up in the initial database by conversation and entry id. Its Lua
        /// userScript runs only when it is not empty, and player data is then synced with a flag
        /// that is true when the entry title is "Reward".
        /// </summary>
        public void RunUserScript(int chatId, int dialId)
        {
            DialogueDatabase dataBase = DataBaseSyncController.DialogSysController.initialDatabase;
            DialogueEntry entry = dataBase.GetDialogueEntry(chatId, dialId);
            if (entry.userScript != string.Empty)
            {
                Lua.Run(entry.userScript);
                DataBaseSyncController.SyncPlayerData(entry.Title.Equals("Reward"));
            }
        }

        /// <summary>
        /// Only the first count slots are activated. For a count of 0 or above 4 neither switch
        /// matches, so sizes and positions stay as they were.
        /// </summary>
        public void PrepareAnswerButtons(int count)
        {
            // ButtonsSetActive
            for (int i = 0; i < 4; i++)
            {
                _buttonsAnswer[i].GetButtonComp().gameObject.SetActive(i < count);
            }

            switch (count)
            {
                // Fewer answers get wider buttons: 1 or 2 use the 590 width, 3 use 390 and 4 use
                // 280.
                case 1:
                    ResizeAnswer(3);
                    break;
                case 2:
                    ResizeAnswer(3);
                    break;
                case 3:
                    ResizeAnswer(2);
                    break;
                case 4:
                    ResizeAnswer(1);
                    break;
            }

            RepositionAnswer(count);
        }

        private void ActivateAnswerColliders(bool active)
        {
            foreach (BoxCollider col in _buttonsAnswerColliders)
            {
                col.enabled = active;
            }
        }

        /// <summary>
        /// All four slots are sized, hidden or not. The label is 20 narrower than the background,
        /// and the 85-tall collider is centred at half the width and y -42.5 so it hangs below the
        /// pivot. For example, size 2 gives width 390 with a collider centre x of 195.
        /// </summary>
        private void ResizeAnswer(int size)
        {
            for (int i = 0; i < 4; i++)
            {
                ButtonBase curAnswer = _buttonsAnswer[i];
                switch (size)
                {
                    case 1:
                        curAnswer.GetBackgroundSprite().width = 280;
                        _buttonsBorders[i].width = 280;
                        curAnswer.GetBorder().width = 280;
                        curAnswer.GetLabel().width = 260;
                        _buttonsAnswerColliders[i].size = new Vector3(280, 85);
                        _buttonsAnswerColliders[i].center = new Vector3(140, -42.5f);
                        break;
                    case 2:
                        curAnswer.GetBackgroundSprite().width = 390;
                        _buttonsBorders[i].width = 390;
                        curAnswer.GetBorder().width = 390;
                        curAnswer.GetLabel().width = 370;
                        _buttonsAnswerColliders[i].size = new Vector3(390, 85);
                        _buttonsAnswerColliders[i].center = new Vector3(195, -42.5f);
                        break;
                    default:
                        curAnswer.GetBackgroundSprite().width = 590;
                        _buttonsBorders[i].width = 590;
                        curAnswer.GetBorder().width = 590;
                        curAnswer.GetLabel().width = 570;
                        _buttonsAnswerColliders[i].size = new Vector3(590, 85);
                        _buttonsAnswerColliders[i].center = new Vector3(300, -42.5f);
                        break;
                }
            }
        }

        /// <summary>
        /// With four buttons the step is 308, a width of 280 plus a 28 gap: x is 40, 348, 656 and
        /// 964, so the last ends at 1244.
        /// </summary>
        private void RepositionAnswer(int count)
        {
            switch (count)
            {
                case 4:
                    SetAnswerPosX(0, 40);
                    SetAnswerPosX(1, 348);
                    SetAnswerPosX(2, 656);
                    SetAnswerPosX(3, 964);
                    break;
                case 3:
                    SetAnswerPosX(0, 40);
                    SetAnswerPosX(1, 446);
                    SetAnswerPosX(2, 855);
                    break;
                case 2:
                    SetAnswerPosX(0, 40);
                    SetAnswerPosX(1, 655);
                    break;
                case 1:
                    SetAnswerPosX(0, 345);
                    break;
            }
        }

        /// <summary>
        /// y is fixed at -27 for every slot.
        /// </summary>
        private void SetAnswerPosX(int id, int x)
        {
            _buttonsAnswer[id].GetButtonComp().gameObject.transform.localPosition = new Vector3(x, -27, 0);
        }

        /// <summary>
        /// Hides first, so the out sequence still plays, then kills both sequences.
        /// </summary>
        public void Destruct()
        {
            HideAnswersButtons();
            _answerIn.Kill();
            _answerOut.Kill();
        }
    }
}
