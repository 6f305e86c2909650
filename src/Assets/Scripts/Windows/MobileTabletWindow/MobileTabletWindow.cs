/*
 * Builds the tablet window from a prefab and switches between its messages, reports and
 * leaderboard tabs, with a card panel for quest rewards. Init must run first: it creates the panel
 * under the NguiRoot object, finds the buttons and groups under DragContent and constructs the
 * messenger, report, leader and card helpers, which other code reaches through this window's
 * forwarding methods. Opening scales the content up from zero, fades in a shadow that also closes
 * the window, and pauses game time. IsLockChat keeps the player on the messages tab and blocks
 * closing.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;

using Holoville.HOTween;
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using PixelCrushers.DialogueSystem;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;


namespace Assets.Scripts.Windows.MobileTabletWindow
{
    public class MobileTabletWindow : WindowBase
    {
        private ButtonBase _closeButton;
        private ButtonBase _reportButton;
        private ButtonBase _leaderButton;
        private ButtonBase _messageButton;
        private ButtonBase _shadowButton;

        private BoxCollider _collider;

        private GameObject _messageGroup;

        private MobileTabletMessenger _tabletMessage;
        private MobileTabletReport _tabletReport;
        private MobileTabletLeader _tabletLeader;
        private MobileTabletCards _cardPanel;
        private UILabel _windowTitle;

        private Vector3 _scale;
        private UISprite _shadow;

        /// <summary>
        /// True when no show tween is running; it is cleared at the start of a show and set again
        /// when that show completes, so overlapping show requests are ignored.
        /// </summary>
        private bool _showed = true;

        /// <summary>
        /// While true, the reports and leaderboard tabs and closing, by button or shadow, are
        /// refused.
        /// </summary>
        public bool IsLockChat { get; set; }

        public MobileTabletWindow()
        {
        }

        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            var nguiRoot = GameObject.FindGameObjectWithTag("NguiRoot");
            var mainTab = NGUITools.AddChild(nguiRoot, Resources.Load<GameObject>("Windows/GameHUDWindow/MobileTabletWindow"));
            UIPanel mainPanel = mainTab.GetComponent<UIPanel>();
            base.Init(mainPanel, windowtid);

            var dragContent = GameObjectManager.GOManager.GetChildByName(mainTab, "DragContent");

            _windowTitle = GameObjectManager.GOManager.GetChildByName(dragContent, "TitleLabel").GetComponent<UILabel>();
            var buttonClose = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "CloseButton");
            _closeButton = AddButton(buttonClose.GetComponent<UIButton>(), CloseButtonClick);

            var buttonReport = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "ReportsButton");
            _reportButton = AddButton(buttonReport.GetComponent<UIButton>(), ReportButtonClick);

            var buttonLeader = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "LeaderbordButton");
            _leaderButton = AddButton(buttonLeader.GetComponent<UIButton>(), LeaderButtonClick);

            var buttonMessage = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "TextMessagesButton");
            _messageButton = AddButton(buttonMessage.GetComponent<UIButton>(), MessageButtonClick);

            var reportGroup = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "ReportGroup");
            var leaderGroup = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "LeaderGroup");
            _messageGroup = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "MessageGroup");

            var cardPanel = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "CardsPanel");

            _cardPanel = new MobileTabletCards(cardPanel, this);
            _tabletMessage = new MobileTabletMessenger(_messageGroup, this);
            _tabletReport = new MobileTabletReport(reportGroup, this);
            _tabletLeader = new MobileTabletLeader(leaderGroup, this);

            _shadow = GameObjectManager.GOManager.GetChildByName(Clip.gameObject, "Shadow").GetComponent<UISprite>();
            // The shadow behind the content also works as a close button.
            _shadowButton = AddButton(_shadow.GetComponent<UIButton>(), CloseButtonClick);

            _collider = _shadow.GetComponent<BoxCollider>();
            // Collider stays off until a show tween completes, so the shadow cannot close a window
            // that is still opening.
            _collider.enabled = false;

            _shadow.alpha = 0;

            // Full-size scale of the content, used as the target of every show tween.
            _scale = DragContent.transform.localScale;

            // Messages is the first tab shown.
            MessageButtonClick();

            return this;
        }

        public void ShowMonthTop()
        {
            // The window opens only when the leader panel reports no month top; it switches to the
            // leaderboard tab when the opening tween ends, while the leader panel's ShowMonthTop
            // is called right away.
            if (_tabletLeader.HasMonthTop())
                return;

            TweenMobileTabletWindow(true, LeaderButtonClick);
            _tabletLeader.ShowMonthTop();
        }

        public void ShowRewardCards(List<QuestReward> rewardList)
        {
            _cardPanel.ShowIn(rewardList);
        }

        public void UpdateActiveMail()
        {
            _tabletMessage.UpdateActiveMail();
        }

        public void UpdatePartyList()
        {
            _tabletReport.UpdateParties();
        }

        public void TryAddChat()
        {
            _tabletMessage.TryAddNewChat();
        }

        public void MessageButtonClick()
        {
            // The messages tab opens even when IsLockChat is set.
            _tabletReport.SetActive(false);
            _messageGroup.SetActive(true);
            _tabletLeader.SetActive(false);

            DisabledButtons();
            _messageButton.SetIconColor(Color.white);
            _messageButton.GetButtonComp().isEnabled = false;

            SetTitleLabel(Lang.Transl("Messages"));
        }

        public void LeaderButtonClick()
        {
            // Needs an unlocked window and at least one leaderboard entry; past this check
            // IsLockChat is false, so the messages group is hidden and the leader group is shown.
            if (IsLockChat || !_tabletLeader.HasAnyTop)
                return;

            _tabletReport.SetActive(false);
            _messageGroup.SetActive(IsLockChat);
            _tabletLeader.SetActive(!IsLockChat);

            DisabledButtons();
            _leaderButton.SetIconColor(Color.white);
            _leaderButton.GetButtonComp().isEnabled = false;

            SetTitleLabel(Lang.Transl("Leader chat"));
        }

        public void ReportButtonClick()
        {
            // Same rule as the leaderboard tab, but with stored parties; the report slider then
            // goes back to the newest party.
            if (IsLockChat || !_tabletReport.HasAnyParty)
                return;

            _tabletReport.SetActive(!IsLockChat);
            _messageGroup.SetActive(IsLockChat);
            _tabletLeader.SetActive(false);

            DisabledButtons();
            _reportButton.SetIconColor(Color.white);
            _reportButton.GetButtonComp().isEnabled = false;

            SetTitleLabel(Lang.Transl("Your Reports"));

            _tabletReport.ResetScrollVal();
        }

        /// <summary>
        /// Resets every tab button to enabled with its normal icon colour and greys tabs that have
        /// no content; each click handler then whitens and disables its own button so the open tab
        /// cannot be pressed again.
        /// </summary>
        private void DisabledButtons()
        {
            _messageButton.ResetIconColor();
            _reportButton.ResetIconColor();
            _leaderButton.ResetIconColor();

            if (!_tabletLeader.HasAnyTop)
                _leaderButton.SetIconColor(Color.gray);

            if (!_tabletReport.HasAnyParty)
                _reportButton.SetIconColor(Color.gray);

            _leaderButton.GetButtonComp().isEnabled = true;
            _messageButton.GetButtonComp().isEnabled = true;
            _reportButton.GetButtonComp().isEnabled = true;
        }

        private void SetTitleLabel(string text)
        {
            text = text.ToUpper();
            // Clears the title, then tweens the text property to the new upper-case title over
            // 0.45 seconds.
            _windowTitle.text = string.Empty;

            HOTween.To(_windowTitle, 0.45f, new TweenParms().Prop("text", text, false).Ease(EaseType.Linear));
        }

        public void CloseButtonClick()
        {
            if (IsLockChat)
                return;

            // Collider is disabled first so the shadow cannot be clicked again during the closing
            // tween.
            _collider.enabled = false;
            TweenMobileTabletWindow(false);

            HideOutWindow(null);

            // Logs an analytics event when the window closes while chat 5 is still present.
            if (_tabletMessage.HasChatById(5))
                AnalyticsController.AddCategoryEvent("Tutorial", "TutorialQuest1", "CloseMessageWindow");

            _tabletMessage.RemoveFinishedChats();
        }

        public override void ShowInWindow(Action onShow = null)
        {
            base.ShowInWindow(onShow);

            // Without a callback, each opening lands on the messages tab.
            if (onShow == null)
                onShow = MessageButtonClick;

            TweenMobileTabletWindow(true, onShow);
        }

        public void TweenMobileTabletWindow(bool show, Action onShow = null)
        {
            var go = DragContent.gameObject;

            // A show runs only when no other show is in progress; a hide runs at any time.
            if (show && _showed)
            {
                // Theme selection window is hidden if it is fully shown, so the two do not
                // overlap.
                if (WindowsController.Instance.ThemeSelectionWindow.GetViewPhase() == ShowPhaseE.Showed)
                    WindowsController.Instance.ThemeSelectionWindow.HideWindow();

                _showed = false;

                // Content starts at scale zero and grows to _scale over 0.35 seconds while the
                // shadow fades to alpha 0.549.
                go.transform.localScale = new Vector3(0, 0, 0);

                HOTween.To(_shadow, 0.35f, new TweenParms().Prop("alpha", 0.549f, false).Ease(EaseType.Linear).Id("TweenMobileTabletWindow: Show"));
                // On completion the show is marked finished and the callback runs, and only then
                // does the shadow collider accept clicks.
                HOTween.To(go.transform, 0.35f, new TweenParms().Prop("localScale", _scale).Ease(EaseType.Linear).OnComplete(() => {
                    _showed = true;

                    if (onShow != null)
                        onShow.Invoke();

                    _collider.enabled = true;

                }).Id("TweenMobileTabletWindow: Show"));

                // Game time is paused when the window opens.
                CalendarDataController.ChangePlaySpeed(CalendarDataController.TimerStatusE.Paused);
            }
            else if (!show)
            {
                // Hide only shrinks the content and fades the shadow; it leaves the play speed and
                // _showed as they are.
                HOTween.To(go.transform, 0.35f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0), false).Ease(EaseType.Linear));
                HOTween.To(_shadow, 0.35f, new TweenParms().Prop("alpha", 0f, false).Ease(EaseType.Linear).Id("TweenMobileTabletWindow: Hide"));
            }
        }

        public override void Destruct()
        {
            base.Destruct();

            _closeButton.Destruct();
            _reportButton.Destruct();
            _leaderButton.Destruct();
            _messageButton.Destruct();

            _cardPanel.Destruct();
            _tabletMessage.Destruct();
            _tabletLeader.Destruct();
            _tabletReport.Destruct();
        }
    }
}
