/*
 * Builds and runs the in-game HUD panel: Init loads the prefab under the NGUI root, wires its
 * buttons to cursor changes, hints, popups and other windows, and registers a per-frame input
 * handler that Destruct removes again. UpdateData is the refresh entry point: it reads cash, fans
 * and likes from PlayerDataController, flashes a label when its value changes, and once per new
 * day, while _isPlayButton is set, removes fans from randomly weighted grades. Fan totals change
 * on screen one unit at a time through a self-restarting chain of short HOTween sequences driven
 * by _repeatCount, _currCount and _tweenColor, and the mail icon wiggles in a similar loop while
 * _newMessages is set. The earth button toggles the feed window and clears the shared unread
 * counter, and the money popup lists the net result of up to five recent parties. Init must run
 * first, since the other methods use the widgets and sequences it creates.
 */
using Assets.Dialogue_System.TestDialogs;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.WinScreenWindow;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using InControl;
using System;
using System.Collections.Generic;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Windows.GameHUDWindow
{

    public class GameHUDWindow : WindowBase
    {
        private UILabel _peopleLabel;
        private UILabel _moneyLabel;
        private UILabel _dateLabel;
        private UILabel _dollarLabel;
		private UILabel _likesLabel;
        private ButtonBase _earthButton;
        private ButtonBase _buttonShowPeople;
        private ButtonBase _buttonInfoPeople;
        private ButtonBase _buttonShowMoney;
        private ButtonBase _buttonInfoMoney;
        private ButtonBase _buttonMail;
		private ButtonBase _buttonManual;
		private ButtonBase _buttonInfo;
		
		private GameObject _earthGO;
		private GameObject _playerInfoGO;
        private GameObject _likesGO;
        private GameObject _mailGO;
		private GameObject _manualGO;

        /// <summary>
        /// Icon that the mail wiggle loop rotates.
        /// </summary>
        private GameObject _mailIcon;

        private UISprite _earthSpriteNormal;
        private UISprite _earthSpriteActive;
        private UISprite _notificationSprite;
		private UISprite _notificationMailSprite;
        private UILabel _notificationLabel;
		private UILabel _notificationMailLabel;

        /// <summary>
        /// One entry per PeopleGradeE value that has a same-named child under the people popup,
        /// filled by InitPeople and searched by SetPeopleLabel.
        /// </summary>
        private List<PeopleGrade> _peopleList = new List<PeopleGrade>();
		/// <summary>
		/// Rows Day0 to Day4 of the money popup in enum order; SetDays puts the most recent party
		/// in row 0.
		/// </summary>
		private List<LastDays> _daysList = new List<LastDays>();
        /// <summary>
        /// Set in Init when WindowsController.NguiRoot is null; the panel is then parented under
        /// the scene object tagged NguiRoot instead.
        /// </summary>
        private bool _isWinScreen;

        /// <summary>
        /// Fan total seen by the previous UpdateData; PeopleTween subtracts the post-loss total
        /// from it to get the number of red count-down steps.
        /// </summary>
        private int _prevCount;
        /// <summary>
        /// Value the people label counts from: red steps decrement it, and green steps show it
        /// minus the steps still queued.
        /// </summary>
        private int _currCount;
        /// <summary>
        /// Pending one-unit steps of the people label animation; each pass of UpdateLabel consumes
        /// one.
        /// </summary>
        private int _repeatCount;
        /// <summary>
        /// True while the UpdateLabel step chain is running, so new changes add steps to it instead
        /// of starting a second chain.
        /// </summary>
        private bool _play;
        /// <summary>
        /// True during the 0.5 s pause in UpdateMess; it keeps SetActiveMail and the wiggle's
        /// completion callback from starting another pause.
        /// </summary>
        private bool _playMess;
        /// <summary>
        /// While true the mail icon wiggle keeps repeating; SetActiveMail sets it from the unread
        /// count.
        /// </summary>
        private bool _newMessages;
        /// <summary>
        /// Colour of the current people animation, _red for losses and _green for gains;
        /// UpdateLabel also uses it to choose how each step changes the count.
        /// </summary>
        private Color _tweenColor;
        private int _numberOfPeoples;
        private int _countMinusPeoples;

        /// <summary>
        /// Set from outside this window; UpdateData applies the daily fan loss only while it is
        /// true.
        /// </summary>
        public bool _isPlayButton;

        private Color _green = new Color(0.3f, 0.83f, 0.38f);
        private Color _red = new Color(0.93f, 0.26f, 0.26f);
		private Color _blue = new Color(0.1f, 0.47f, 0.945f);
		private GameObject _popUpGo;
		private GameObject _popUpMoney;
		private float _timerOnePercentScale;
		private UISprite _moneyBg;
        /// <summary>
        /// Running totals of fan counts per grade, in Enum.GetValues order; see SetRandomChance.
        /// </summary>
        private List<int> _listChance = new List<int>();
        /// <summary>
        /// Grade values picked to lose fans in the current daily loss, stored as ints;
        /// GetRandPeoples fills it and SetRandomPeoples reads it.
        /// </summary>
        private List<int> _listRandom = new List<int>();
        /// <summary>
        /// Total fans over all grades, used as the exclusive upper bound of the weighted draw.
        /// </summary>
        private int _maxRandom;
        /// <summary>
        /// Number of grades the weighted draw picks when more grades than this hold fans.
        /// </summary>
        private int _randomCount = 3;
        /// <summary>
        /// Number of grades with at least one fan, counted by SetRandomChance.
        /// </summary>
        private int _currRandomCount;
        /// <summary>
        /// Exclusive bound of the roll deciding whether a small grade loses fans: a grade with n
        /// fans, n below 10, loses with chance n/10.
        /// </summary>
        private int _smallRandom = 10;
        /// <summary>
        /// Base loss added for each hit grade; a total of _staticCount + 1 (4) fans or fewer
        /// instead wipes out every picked grade.
        /// </summary>
        private int _staticCount = 3;
        private float _peopleDuration;
        /// <summary>
        /// Rightmost edge (x plus width) seen among the money popup's value labels; it only grows.
        /// </summary>
        private float _maxWidth;
        private int _width = 154;
        private BoxCollider _boxColliderMoney;

        /// <summary>
        /// Last cash value shown; SetDollarLabel compares against it to choose the green or red
        /// flash.
        /// </summary>
        private int CurrDollarCount;
        /// <summary>
        /// Fan total last passed to SetPeopleLabelAdd; zero means no value yet, so the first total
        /// is recorded without animation.
        /// </summary>
        private int _currPeopleCount;

        /// <summary>
        /// The like and dollar sequences are built once and replayed with Restart, while
        /// _peopleTween and _messageTween are rebuilt on each use.
        /// </summary>
        private Sequence _peopleTween;
		private Sequence _likeTween;
        private Sequence _messageTween;
        private Sequence _dolarGreenTween;
        private Sequence _dolarRedTween;

        /// <summary>
        /// Last day for which the daily fan loss ran; it starts at 0, so each later day triggers
        /// the loss at most once.
        /// </summary>
        private int UpdatedDay;

        #region private enums
        /// <summary>
        /// Member names match the popup rows Day0 to Day4 that InitDays looks up, so the five
        /// values cap how many past parties are listed.
        /// </summary>
        enum LastDaysE
        {
            Day0,
            Day1,
            Day2,
            Day3,
            Day4,
        }

        #region UI_CLASSES
        /// <summary>
        /// Widgets of one past-party row: the net value label and the date label found under the
        /// row object.
        /// </summary>
        private class LastDays
        {
            public UISprite icon;
            public UILabel label;
            public UILabel labelDate;
            public GameObject clip;

            public LastDays(GameObject clip)
            {
                this.icon = clip.GetComponent<UISprite>();
                this.label = GameObjectManager.GOManager.GetChildByName(clip, "Label").GetComponent<UILabel>();
				this.labelDate = GameObjectManager.GOManager.GetChildByName(clip, "DataLabel").GetComponent<UILabel>();
            }
        }

        /// <summary>
        /// Widgets of one fan-grade row in the people popup: label shows the count and label1 the
        /// bracketed change from the last daily loss.
        /// </summary>
        private class PeopleGrade
        {
            public UISprite icon;
            public UILabel label;
            public UILabel label1;
            public GameObject clip;
            public PeopleGradeE peopleType;

            public PeopleGrade(GameObject clip)
            {
                this.icon = clip.GetComponent<UISprite>();
                this.label = GameObjectManager.GOManager.GetChildByName(clip, "Label").GetComponent<UILabel>();
                this.label1 = GameObjectManager.GOManager.GetChildByName(clip, "Label1").GetComponent<UILabel>();
            }

            public void SetPeopleType(PeopleGradeE peopleType)
            {
                this.peopleType = peopleType;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Builds the HUD and returns it. Order matters: popups, labels and the mail button must be
        /// found before InitPeople and InitDays fill and resize them, and InitTween must run before
        /// SetLikesCount and UpdateData, which restart the sequences it creates.
        /// </summary>
        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            _isWinScreen = WindowsController.NguiRoot == null;
            GameObject root = _isWinScreen ? GameObject.FindGameObjectWithTag("NguiRoot") : WindowsController.NguiRoot.gameObject;
			UIPanel panel = NGUITools.AddChild(root, Resources.Load<GameObject>("Windows/GameHUDWindow/GameHUDWindow")).GetComponent<UIPanel>();
            base.Init(panel, windowtid);
			
			_earthGO = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "EarthButton");
            _earthButton = AddButton(_earthGO.GetComponent<UIButton>(), EarthButtonClick, string.Empty);
            _earthButton.SetHoverEnter(ButtonEarthHoverEnter);
            _earthButton.SetHoverExit(ButtonEarthHoverExit);
            _notificationSprite = GameObjectManager.GOManager.GetChildByName(_earthGO, "NotificationIcon").GetComponent<UISprite>();
            _notificationLabel = GameObjectManager.GOManager.GetChildByName(_notificationSprite.gameObject, "NotificationLabel").GetComponent<UILabel>();
            _earthSpriteNormal = GameObjectManager.GOManager.GetChildByName(_earthGO, "Background").GetComponent<UISprite>();
            _earthSpriteActive = GameObjectManager.GOManager.GetChildByName(_earthGO, "BackgroundActive").GetComponent<UISprite>();

			_playerInfoGO = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "PlayerInfoButton");
			_buttonInfo = AddButton(_playerInfoGO.GetComponent<UIButton>(), PlayerInfoClick, "button");
			_buttonInfo.SetHoverEnter(() => CursorController.ChangeCursor(CursorController.CursorTypeE.Active));
			_buttonInfo.SetHoverExit(() => CursorController.ChangeCursor(CursorController.CursorTypeE.Normal));
			
            GameObject buttonPeople = GameObjectManager.GOManager.GetChildByName(DragContent.cachedGameObject, "ButtonPeople");
            // No click action; this button only opens the people popup on hover.
            _buttonShowPeople = AddButton(buttonPeople.GetComponent<UIButton>(), null, "button");
            _buttonShowPeople.SetHoverEnter(ButtonShowHoverEnter);
            _buttonShowPeople.SetHoverExit(ButtonShowHoverExit);
            GameObject buttonInfoPeople = GameObjectManager.GOManager.GetChildByName(DragContent.cachedGameObject, "ButtonInfoPeople");
            _buttonInfoPeople = AddButton(buttonInfoPeople.GetComponent<UIButton>(), null, "button");
            _buttonInfoPeople.SetHoverEnter(ButtonInfoPeopleHoverEnter);
            _buttonInfoPeople.SetHoverExit(ButtonInfoPeopleHoverExit);

            _peopleLabel = GameObjectManager.GOManager.GetChildByName(buttonPeople, "PeopleLabel").GetComponent<UILabel>();

            GameObject buttonMoney = GameObjectManager.GOManager.GetChildByName(DragContent.cachedGameObject, "ButtonShowMoney");
            _buttonShowMoney = AddButton(buttonMoney.GetComponent<UIButton>(), null, "button");
            _buttonShowMoney.SetHoverEnter(ButtonShowMoneyHoverEnter);
            _buttonShowMoney.SetHoverExit(ButtonShowMoneyHoverExit);
            GameObject buttonInfoMoney = GameObjectManager.GOManager.GetChildByName(DragContent.cachedGameObject, "ButtonInfoMoney");
            _buttonInfoMoney = AddButton(buttonInfoMoney.GetComponent<UIButton>(), null, "button");
            _buttonInfoMoney.SetHoverEnter(ButtonInfoMoneyHoverEnter);
            _buttonInfoMoney.SetHoverExit(ButtonInfoMoneyHoverExit);

            _dollarLabel = GameObjectManager.GOManager.GetChildByName(buttonMoney, "DollarLabel").GetComponent<UILabel>();
			
            _mailGO = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "MailButton");
			_manualGO = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "ManualButton");
			
            _notificationMailSprite = GameObjectManager.GOManager.GetChildByName(_mailGO, "NotificationIcon").GetComponent<UISprite>();
            _mailIcon = GameObjectManager.GOManager.GetChildByName(_mailGO, "Icon");
            _notificationMailLabel = GameObjectManager.GOManager.GetChildByName(_notificationMailSprite.gameObject, "NotificationLabel").GetComponent<UILabel>();
            
			// Runs once the mail widgets are found; with 0 it hides the mail badge and leaves the
			// wiggle loop off.
			SetActiveMail(0);
			
            _buttonMail = AddButton(_mailGO.GetComponent<UIButton>(), MailButtonClick, "button");
            _buttonMail.SetHoverEnter(ButtonMailHoverEnter);
            _buttonMail.SetHoverExit(ButtonMailExit);
            _buttonManual = AddButton(_manualGO.GetComponent<UIButton>(), ManualButtonClick, "button");
            // The manual button is wired to its click handler but starts hidden.
            _buttonManual.SetActive(false);

            _likesGO = GameObjectManager.GOManager.GetChildByName(DragContent.gameObject, "ButtonLikes");
            _likesLabel = GameObjectManager.GOManager.GetChildByName(_likesGO, "LikeLabel").GetComponent<UILabel>();
			
			_popUpGo = GameObjectManager.GOManager.GetChildByName(DragContent.cachedGameObject, "PeoplePopUp");

			_popUpMoney = GameObjectManager.GOManager.GetChildByName(DragContent.cachedGameObject, "MoneyPopUp");
			_moneyBg = GameObjectManager.GOManager.GetChildByName(_popUpMoney, "Bg").GetComponent<UISprite>();
			
            // With CurrDollarCount at 0, the UpdateData call below flashes the dollar label for
            // any nonzero starting cash, green when it is positive.
            _dollarLabel.text = "0";
            CurrDollarCount = 0;
			_currPeopleCount = 0;
            InitPeople();
			InitDays();
			InitTween();
            SetLikesCount(0);
            // A stored unread count lights the earth button with that number; otherwise the button
            // is reset without the sound.
            if (ThemeSelectionWindow.Data.PartyData.FeedUIData.UnreadNotifications > 0)
                SetActiveEarth(ThemeSelectionWindow.Data.PartyData.FeedUIData.UnreadNotifications);
            else
                SetNormalEarth(false);

            // Shows the player-info button in place of the earth button; InputUpdate then ignores
            // Space, which needs the earth button active, but F1 or the left trigger still call
            // EarthButtonClick.
            SwitcherInfoEarth(true);

            // Comes after the earth setup, so the feed is asked to hide even when SetNormalEarth
            // has just opened it.
            WindowsController.Instance.FeedUIWindow.HideOutWindow();
            SetPosition(new Vector3(-960, 540, 0));
            ShowInWindow();
            UpdateData();
            // InputUpdate runs each frame from here until Destruct removes it.
            FrameCreator.AddNormal(InputUpdate);
            return this;
        }
		
		private void InitTween()
        {
            // Each half of a flash lasts this long: scale up and tint for 0.155 s, then back to
            // normal size and white, 0.31 s in all.
            const float duration = 0.155f;

            // autoKillOnComplete is off so the sequence survives completion and Restart can replay
            // it on every change.
            _likeTween = new Sequence() { autoKillOnComplete = false, id = "LikeVal"};
            _likeTween.Insert(0, HOTween.To(_likesLabel.gameObject.transform, duration, new TweenParms().Prop("localScale", new Vector3(1.25f, 1.25f, 1f)).Ease(EaseType.EaseInSine)));
			_likeTween.Insert(0, HOTween.To(_likesLabel, duration, new TweenParms().Prop("color", _blue).Ease(EaseType.EaseInSine)));
            _likeTween.Insert(duration, HOTween.To(_likesLabel.gameObject.transform, duration, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseOutSine)));
            _likeTween.Insert(duration, HOTween.To(_likesLabel, duration, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutSine)));
			
            _dolarGreenTween = new Sequence() { autoKillOnComplete = false, id = "DollarVal Green" };
            _dolarGreenTween.Insert(0, HOTween.To(_dollarLabel.gameObject.transform, duration, new TweenParms().Prop("localScale", new Vector3(1.1f, 1.1f, 1f)).Ease(EaseType.EaseInSine)));
            _dolarGreenTween.Insert(0, HOTween.To(_dollarLabel, duration, new TweenParms().Prop("color", _green).Ease(EaseType.EaseInSine)));
            _dolarGreenTween.Insert(duration, HOTween.To(_dollarLabel.gameObject.transform, duration, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseOutSine)));
            _dolarGreenTween.Insert(duration, HOTween.To(_dollarLabel, duration, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutSine)));

            _dolarRedTween = new Sequence() { autoKillOnComplete = false, id = "DollarVal Red" };
            _dolarRedTween.Insert(0, HOTween.To(_dollarLabel.gameObject.transform, duration, new TweenParms().Prop("localScale", new Vector3(1.1f, 1.1f, 1f)).Ease(EaseType.EaseInSine)));
            _dolarRedTween.Insert(0, HOTween.To(_dollarLabel, duration, new TweenParms().Prop("color", _red).Ease(EaseType.EaseInSine)));
            _dolarRedTween.Insert(duration, HOTween.To(_dollarLabel.gameObject.transform, duration, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseOutSine)));
            _dolarRedTween.Insert(duration, HOTween.To(_dollarLabel, duration, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutSine)));

        }

        /// <summary>
        /// Rebuilt for each step because _peopleDuration and _tweenColor may have changed; the old
        /// sequence is killed first. Completion of the last colour tween calls UpdateLabel, which
        /// keeps the step chain going.
        /// </summary>
        private void InitPeopleTween()
        {
            if (_peopleTween != null) _peopleTween.Kill();
            _peopleTween = new Sequence() { autoKillOnComplete = false, id = "PeoleVal" };
			
            _peopleTween.Insert(0, HOTween.To(_peopleLabel.gameObject.transform, _peopleDuration, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1f)).Ease(EaseType.EaseInSine)));
            _peopleTween.Insert(0, HOTween.To(_peopleLabel, _peopleDuration, new TweenParms().Prop("color", _tweenColor).Ease(EaseType.EaseInSine)));
            _peopleTween.Insert(_peopleDuration, HOTween.To(_peopleLabel.gameObject.transform, _peopleDuration, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseOutSine)));
            _peopleTween.Insert(_peopleDuration, HOTween.To(_peopleLabel, _peopleDuration, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutSine).OnComplete(() => { UpdateLabel(); })));
        }

        /// <summary>
        /// Tilts the mail icon to 45 degrees on z and back, 0.2 s each way, after killing the
        /// previous sequence. On completion it calls UpdateMess unless a pause is already pending,
        /// so the wiggle repeats while _newMessages stays true.
        /// </summary>
        private void InitMessageTween()
        {
            const float duration = 0.2f;

            if (_messageTween != null) _messageTween.Kill();
            _messageTween = new Sequence() { autoKillOnComplete = false, id = "messageCnt" };
            _messageTween.Insert(0, HOTween.To(_mailIcon.gameObject.transform, duration, new TweenParms().Prop("rotation", new Vector3(0f, 0f, 45f)).Ease(EaseType.EaseOutBounce)));
            _messageTween.Insert(duration, HOTween.To(_mailIcon.gameObject.transform, duration, new TweenParms().Prop("rotation", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseOutBounce).OnComplete(() => { 
                if (!_playMess) UpdateMess(); 
            })));
        }

        /// <summary>
        /// Starts the 0.5 s pause between wiggles: the tween targets the resting rotation, so it
        /// mostly waits before AnimateMessage runs. A full cycle of wiggle and pause takes about
        /// 0.9 s, and the loop stops once _newMessages is false.
        /// </summary>
        private void UpdateMess()
        {
            if (_newMessages)
            {
                _playMess = true;
                HOTween.To(_mailIcon.gameObject.transform, 0.5f, new TweenParms().Prop("rotation", new Vector3(1f, 1f, 1f)).Ease(EaseType.Linear).OnComplete(() => { AnimateMessage(); _playMess = false; }));
            }
        }
		
		/// <summary>
		/// Exactly one of the likes counter and the mail button is active after this call.
		/// </summary>
		public void SwitcherMailLikes(bool showMail)
		{
			_likesGO.SetActive(!showMail);
			_mailGO.SetActive(showMail);
		}
		
		/// <summary>
		/// Exactly one of the player-info button and the earth button is active; Space in
		/// InputUpdate only works while the earth one is.
		/// </summary>
		public void SwitcherInfoEarth(bool showInfo)
		{
			_playerInfoGO.SetActive(showInfo);
			_earthGO.SetActive(!showInfo);
		}

        private void ButtonMailExit()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
        }

        private void ButtonMailHoverEnter()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
        }

        private void ButtonInfoMoneyHoverEnter()
        {
            // Hint id 1 belongs to the money info button; the people info button uses 2.
            WindowsController.Instance.HintUniversalWindow.ShowHint(1, string.Empty);
        }

        private void ButtonInfoMoneyHoverExit()
        {
            WindowsController.Instance.HintUniversalWindow.HideHint();
        }

        private void ButtonInfoPeopleHoverEnter()
        {
            WindowsController.Instance.HintUniversalWindow.ShowHint(2, string.Empty);
        }

        private void ButtonInfoPeopleHoverExit()
        {
            WindowsController.Instance.HintUniversalWindow.HideHint();
        }

        private void MailButtonClick()
        {
            // Opens the tablet window and, through the callback, switches it to its messages.
            WindowsController.Instance.MobileTabletWindow.ShowInWindow(() => WindowsController.Instance.MobileTabletWindow.MessageButtonClick());
        }
		
		private void ManualButtonClick()
        {
            WindowsController.Instance.ManualWindow.ShowInWindow();
        }

        private void ButtonEarthHoverExit()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
        }

        private void ButtonEarthHoverEnter()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
        }

        private void ButtonShowHoverExit()
        {
            ShowPopUpPeople(false);
            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
        }

        private void ButtonShowHoverEnter()
        {
            ShowPopUpPeople(true);
            CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
        }

        private void ButtonShowMoneyHoverExit()
        {
            ShowPopUpMoney(false);
            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
        }

        private void ButtonShowMoneyHoverEnter()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
            ShowPopUpMoney(true);
            ResizeBg();
        }

        #region Резайз фона у списка прошлых дней
        /// <summary>
        /// Height fits one 20-unit row per past party, capped at five rows to match Day0 to Day4,
        /// plus 10; e.g. 3 parties give 70 and 8 parties give 110. No parties give 0.
        /// </summary>
        private void ResizeBg()
        {
            int value = PlayerDataController.GetPlayerData().GetPrevParties().Count;
            value = value <= 5 ? value : 5;
            if (value == 0)
            {
                _moneyBg.height = 0;
            }
            else
            {
                _moneyBg.height = value * 20 + 10;
            }
        }

        /// <summary>
        /// Opens by tweening the y scale to 1 and closes by tweening it to 0 over 0.5 s; the false
        /// flag makes the target absolute, so repeated hovers don't add up.
        /// </summary>
        private void ShowPopUpPeople(bool value)
        {
            float showInt = !value ? 0 : 1;
            EaseType ease = !value ? EaseType.EaseInBack : EaseType.EaseOutBack;
            HOTween.To(_popUpGo.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1f, showInt, 1f), false).Ease(ease));
        }

        /// <summary>
        /// With no past parties the popup is never tweened and stays as it is.
        /// </summary>
        private void ShowPopUpMoney(bool value)
        {
            if (PlayerDataController.GetPlayerData().GetPrevParties().Count > 0)
            {
                float showInt = !value ? 0 : 1;
                EaseType ease = !value ? EaseType.EaseInBack : EaseType.EaseOutBack;
                HOTween.To(_popUpMoney.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1f, showInt, 1f), false).Ease(ease));
            }
        }
        #endregion

        #region People List 
        /// <summary>
        /// Each PeopleGradeE value is matched to a child of the people popup with the same name;
        /// grades without a child are skipped, and SetPeopleLabel then ignores them.
        /// </summary>
        private void InitPeople()
        {
            foreach (PeopleGradeE itemPeople in Enum.GetValues(typeof(PeopleGradeE)))
            {
                GameObject clip = GameObjectManager.GOManager.GetChildByName(_popUpGo, itemPeople.ToString());
                if (clip != null)
                {
                    PeopleGrade item = new PeopleGrade(clip);
                    item.SetPeopleType(itemPeople);
                    _peopleList.Add(item);
                }
            }
        }

        /// <summary>
        /// Fills row i with the party at index Count - i - 1; with 3 parties, rows 0 to 2 get
        /// entries 2, 1 and 0 and rows 3 and 4 are blanked. With no parties the rows and background
        /// are left untouched.
        /// </summary>
        public void SetDays()
        {
            List<WinScreenData> prevDaysList = new List<WinScreenData>(PlayerDataController.GetPlayerData().GetPrevParties());
            int temp = -1;
            if (prevDaysList.Count > 0)
            {
                for (int i = 0; i < _daysList.Count; i++)
                {
                    // The index stays below Count for every i of 0 or more, so the check passes
                    // while i is less than the number of parties.
                    if (prevDaysList.Count - i - 1 >= 0 && prevDaysList.Count - i - 1 < prevDaysList.Count)
                    {
                        int tempVar = prevDaysList[prevDaysList.Count - i - 1].Profit - prevDaysList[prevDaysList.Count - i - 1].Spent;
                        // A loss is negated to its absolute value and shown with a " $-" prefix;
                        // e.g. profit 50 and spent 80 give -30, shown as " $-" followed by the
                        // converted 30.
                        if (tempVar < 0)
                        {
                            tempVar *= temp;
                            _daysList[i].label.text = " $-" + SimpleIntConverter.Convert(tempVar.ToString());
                            tempVar *= temp;
                        }
                        else
                        {
                            _daysList[i].label.text = " $" + SimpleIntConverter.Convert((prevDaysList[prevDaysList.Count - i - 1].Profit - prevDaysList[prevDaysList.Count - i - 1].Spent).ToString());
                        }
                        // Measured after the text is set, so the width reflects the new value; the
                        // widest right edge feeds ChangeWidthMoneyBg.
                        if (_daysList[i].label.transform.localPosition.x + _daysList[i].label.width > _maxWidth)
                        {
                            _maxWidth = _daysList[i].label.transform.localPosition.x + _daysList[i].label.width;
                        }
                        // Date shown as day, month and two-digit year, followed by a colon.
                        _daysList[i].labelDate.text = prevDaysList[prevDaysList.Count - i - 1].Date.ToString("dd.MM.yy:");
                        // A net of zero is coloured red, although it is shown without a minus
                        // sign.
                        _daysList[i].label.color = prevDaysList[prevDaysList.Count - i - 1].Profit - prevDaysList[prevDaysList.Count - i - 1].Spent <= 0 ? Color.red : Color.green;
                    }
                    else
                    {
                        _daysList[i].label.text = string.Empty;
                        _daysList[i].labelDate.text = string.Empty;
                    }
                }
                ChangeWidthMoneyBg();
            }
        }

        /// <summary>
        /// Only widens, so calling it again with no wider label changes nothing. It sets the
        /// background to the widest label plus 7, moves the dollar label and the money collider's
        /// centre right by half the gap between the new width and the collider's old width, moves
        /// the mail collider by the whole gap, then matches the collider width; e.g. collider 150,
        /// new width 180: shifts of 15 and 30.
        /// </summary>
        private void ChangeWidthMoneyBg()
        {
            if (_maxWidth + 7 > _moneyBg.width)
            {
                _moneyBg.width = (int)_maxWidth + 7;
				
                var box = _buttonShowMoney.GetButtonComp().GetComponent<BoxCollider>();
                var boxMail = _buttonMail.GetButtonComp().GetComponent<BoxCollider>();

                _dollarLabel.transform.localPosition += new Vector3((_moneyBg.width - box.size.x) / 2, 0);
                box.center += new Vector3((_moneyBg.width - box.size.x) / 2, 0);

                boxMail.center += new Vector3(_moneyBg.width - box.size.x, 0);

                box.size = new Vector3(_moneyBg.width, box.size.y);
            }
        }

        /// <summary>
        /// Collects the rows whose child names match LastDaysE members, then fills them through
        /// SetDays.
        /// </summary>
        private void InitDays()
        {
            foreach (LastDaysE itemDay in Enum.GetValues(typeof(LastDaysE)))
            {
                GameObject clip = GameObjectManager.GOManager.GetChildByName(_popUpMoney, itemDay.ToString());
                if (clip != null)
                {
                    LastDays item = new LastDays(clip);
                    _daysList.Add(item);
                }
            }
            SetDays();
        }
        #endregion

        /// <summary>
        /// Writes the grade's count, then its change marker in brackets with a sign, e.g. 2 shows
        /// "[+2]" and -4 shows "[-4]"; a change of zero hides the marker with alpha 0.
        /// </summary>
        public void SetPeopleLabel(PeopleGradeE peopleType, string text)
        {
            PeopleGrade item = _peopleList.Find(e => { return e.peopleType == peopleType; });
            if (item != null)
            {
                item.label.text = SimpleIntConverter.Convert(text);

                int minusPeople = PlayerDataController.GetPlayerData().GetMinusPeople(peopleType);
                if (minusPeople != 0)
                {
                    item.label1.alpha = 1;
                    item.label1.text = minusPeople > 0 ? "[+" + minusPeople + "]" : "[" + minusPeople + "]";
                }
                else
                {
                    item.label1.alpha = 0;
                }
            }
        }

        /// <summary>
        /// Handles input once per frame; nothing is handled while the exit warning window is fully
        /// shown.
        /// </summary>
        private void InputUpdate()
        {
			if (WindowsController.Instance.ExitWarningWindow != null && WindowsController.Instance.ExitWarningWindow.GetViewPhase() == WindowBase.ShowPhaseE.Showed)
			{
				return;
			}
			
            // && binds tighter than ||, so the key check works even with no active device; F1 or
            // the left trigger run EarthButtonClick whichever button is shown.
            if (InputManager.ActiveDevice != null && InputManager.ActiveDevice.LeftTrigger.WasPressed || Input.GetKeyDown(KeyCode.F1))
                EarthButtonClick();

            // While the input is held, the same fixed step is passed to the feed on every frame.
            if (InputManager.ActiveDevice != null && InputManager.ActiveDevice.LeftStickDown.IsPressed || Input.GetKey(KeyCode.DownArrow))
                WindowsController.Instance.FeedUIWindow.ScrollDown(0.003f);

            if (InputManager.ActiveDevice != null && InputManager.ActiveDevice.LeftStickUp.IsPressed || Input.GetKey(KeyCode.UpArrow))
                WindowsController.Instance.FeedUIWindow.ScrollUp(0.003f);

            // Space only counts while the earth button is active in the hierarchy, unlike F1.
            if (Input.GetKeyDown(KeyCode.Space) && _earthGO.activeInHierarchy)
                EarthButtonClick();
        }

		/// <summary>
		/// Opens the player info window only when it is fully hidden; in any other phase the click
		/// does nothing.
		/// </summary>
		public void PlayerInfoClick()
		{
			if (WindowsController.Instance.PlayerInfoWindow != null)
			{
				if (WindowsController.Instance.PlayerInfoWindow.GetViewPhase() == ShowPhaseE.Hided)
				{
					WindowsController.Instance.PlayerInfoWindow.ShowInWindow();
				}
			}
		}

		/// <summary>
		/// Syncs saved variables first so the counts read next are current; the badge shows new
		/// plus updated chats.
		/// </summary>
		public void UpdateChatState()
		{
		    DataBaseSyncController.UpdateSavedVariables();
            SetActiveMail(PlayerDataController.GetPlayerData().GetNewChatCount() + PlayerDataController.GetPlayerData().GetUpdatedChatCount());
		}
		
		/// <summary>
		/// A count of 0 or less hides the badge and clears _newMessages, so the wiggle loop stops
		/// after at most one more wiggle. A positive count plays the lights effect and starts the
		/// loop, unless a pause is already pending, in which case that pause carries on.
		/// </summary>
		public void SetActiveMail(int countNotification = 0)
		{
            _notificationMailLabel.text = countNotification.ToString();
            _notificationMailSprite.gameObject.SetActive(countNotification > 0);
			
            if (countNotification <= 0)
            {
                _newMessages = false;
            }
            else if (countNotification > 0 && !_playMess)
            {
                AlienFXLightsController.Instance.PlayOpenMessage();
                _newMessages = true;
                UpdateMess();
            }
        }
		
		private void EarthButtonClick()
		{
			SetNormalEarth();
		}
        /// <summary>
        /// Counts above 1 replace the stored unread total and counts of 1 or less are added to it;
        /// e.g. with 3 stored, SetActiveEarth(1) gives 4 while SetActiveEarth(5) gives 5. It then
        /// shows the total and switches to the active sprite.
        /// </summary>
        public void SetActiveEarth(int countNotification = 1)
        {
            if (countNotification > 1)
                ThemeSelectionWindow.Data.PartyData.FeedUIData.UnreadNotifications = countNotification;
            else
                ThemeSelectionWindow.Data.PartyData.FeedUIData.UnreadNotifications += countNotification;
            _notificationLabel.text = ThemeSelectionWindow.Data.PartyData.FeedUIData.UnreadNotifications.ToString();
            _earthSpriteNormal.gameObject.SetActive(false);
            _notificationSprite.gameObject.SetActive(true);
            _earthSpriteActive.gameObject.SetActive(true);
            _earthButton.SetSprite(_earthSpriteActive.spriteName);
        }

        /// <summary>
        /// Resets the earth button and toggles the feed: opens it from its start position when it
        /// is neither showing nor shown and not in the workshop, pulses it when it is open with
        /// unread items, and otherwise hides it.
        /// </summary>
        private void SetNormalEarth(bool playSound = true)
        {
            _earthButton.SetSprite(_earthSpriteNormal.spriteName);
            _notificationSprite.gameObject.SetActive(false);
            _earthSpriteNormal.gameObject.SetActive(true);
            _earthSpriteActive.gameObject.SetActive(false);
            bool isActiveFeed = WindowsController.Instance.FeedUIWindow.GetViewPhase() == ShowPhaseE.ShowIn || WindowsController.Instance.FeedUIWindow.GetViewPhase() == ShowPhaseE.Showed;
            if (playSound) AudioController.Instance.PlayAudio("ui_window");
            if (!isActiveFeed && !GameController.Instance.IsWorkshop)
            {
                WindowsController.Instance.FeedUIWindow.SetScrollStartPosition();
                WindowsController.Instance.FeedUIWindow.ShowInWindow();
            }
            else if (ThemeSelectionWindow.Data.PartyData.FeedUIData.UnreadNotifications > 0)
            {
                WindowsController.Instance.FeedUIWindow.TweenNotification(0.1f);
            }
            else
            {
                WindowsController.Instance.FeedUIWindow.HideOutWindow();
            }
            // Cleared last, because the branch above reads the unread count.
            ThemeSelectionWindow.Data.PartyData.FeedUIData.UnreadNotifications = 0;
        }
		
		
		private void SetPeopleLabel(string text)
        {
            _peopleLabel.text = text;
        }
        /// <summary>
        /// Takes the value as text and parses it back with int.Parse, so it must be a plain integer
        /// string; UpdateData passes cash.ToString().
        /// </summary>
        void SetDollarLabel(string text)
        {
            int tempCount = int.Parse(text);
            _dollarLabel.text = ThemeSelectionWindow.ThemeSelectionWindow.NumericFormatOut(tempCount);

            // No flash when unchanged; an increase restarts the green sequence and a decrease the
            // red one.
            if (CurrDollarCount != tempCount)
            {
                AnimateDollarChanges(tempCount > CurrDollarCount);
            }

            CurrDollarCount = tempCount;
        }

        
        void AnimateDollarChanges(bool increaseVal = true) //Анимация +- $ у денег
        {
            if (increaseVal)
            {
                _dolarGreenTween.Restart();
            }
            else
            {
                _dolarRedTween.Restart();
            }
        }

        /// <summary>
        /// Refreshes the HUD from player data. Order matters: _prevCount and _currCount take the
        /// new total before LostPeoples, which counts down from them.
        /// </summary>
        public void UpdateData()
        {
            int cash = PlayerDataController.GetPlayerData().GetCash();
            int people = PlayerDataController.GetPlayerData().GetAllFansCnt();
			SetLikesCount(PlayerDataController.GetPlayerData().GetLikes());
            
            // только для первого запуска игры
            if (_prevCount == people || _prevCount == 0)
            {
                SetPeopleLabel(people.ToString());
            }

            // From here _prevCount holds the total before any daily loss; PeopleTween subtracts
            // the post-loss total from it.
            _prevCount = people;
            // Drops steps left from an earlier animation, so only the changes found in this call
            // are queued.
            _repeatCount = 0;
            SetDollarLabel(cash.ToString());

            SetPeopleLabelAdd(people);
            // Set after SetPeopleLabelAdd may have started the step chain but before any step
            // fires, so green steps read this new total.
            _currCount = people;
            
            int currDay = PlayerDataController.GetLastDay();
            // проверяем выполняется ли перезапуск игры, т.е. перезапуск дня и текущий день больше предыдущего
            if (_isPlayButton && UpdatedDay < currDay)
            {
                // Stored before the loss runs, so the same day is not processed twice.
                UpdatedDay = currDay;
                LostPeoples();
            }

            // Grade rows are refreshed after any loss, so they show the reduced counts and the
            // [-n] markers it set.
            foreach (PeopleGradeE item in Enum.GetValues(typeof(PeopleGradeE)))
            {
                SetPeopleLabel(item, PlayerDataController.GetPlayerData().GetFansCnt(item).ToString());
            }

            if (WorkshopLevelLauncher.Instance != null)
                WorkshopLevelLauncher.Instance.UpdatePartyData();
        }

		/// <summary>
		/// Compares against the shown text, so an unchanged count doesn't flash.
		/// </summary>
		public void SetLikesCount(int likes)
		{
            if (_likesLabel.text == likes.ToString()) return;

		    _likesLabel.text = likes.ToString();
            _likeTween.Restart();
        }

        /// <summary>
        /// The first value only records the total. After that a rise adds the difference to
        /// _repeatCount and starts the green count-up, while a fall adds nothing here; e.g. 20 then
        /// 25 queues 5 steps.
        /// </summary>
        void SetPeopleLabelAdd(int people)
        {
            if (_currPeopleCount != 0)
            {
                _repeatCount += people <= _currPeopleCount ? 0 : people - _currPeopleCount;
                if (people > _currPeopleCount)
                {
                    AddPeoples();
                }
            }
            _currPeopleCount = people;
        }

        /// <summary>
        /// Daily loss: picks grades and removes fans from them, starts the red count-down, and
        /// saves the player data.
        /// </summary>
        private void LostPeoples()
        {
            MinusRandomPeoples();
            PeopleTween();
            PlayerDataController.SavePlayerData();
        }

        /// <summary>
        /// Adds the number of fans just lost to _repeatCount; e.g. 50 before and 43 after give 7
        /// steps, shown 49 down to 43. With no fans left nothing is added. If the chain is already
        /// running, the steps join it instead.
        /// </summary>
        private void PeopleTween()
        {
            _tweenColor = _red;
            int count = PlayerDataController.GetPlayerData().GetAllFansCnt();
            _repeatCount += count <= 0 ? 0 : _prevCount - count;
            SetPeopleDuration();
            if (!_play) UpdateLabel();
        }

        private void SetPeopleDuration()
        {
            // Fixed at 0.1 s, so each step's flash takes 0.2 s.
            _peopleDuration = 0.1f;
        }

        /// <summary>
        /// SetRandomChance must run first: it builds the weights and clears the lists that
        /// GetRandPeoples fills.
        /// </summary>
        private void MinusRandomPeoples()
        {
            SetRandomChance();
            GetRandPeoples();
        }

        /// <summary>
        /// True when cnt is not yet in _listRandom.
        /// </summary>
        private bool CheckRandomList(int cnt)
        {
            for (int i = 0; i < _listRandom.Count; i++)
            {
                if (_listRandom[i] == cnt)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// With more than _randomCount grades holding fans, grades are drawn at random, weighted by
        /// fan count, and it draws again until _randomCount are listed. Otherwise every grade with
        /// fans is listed.
        /// </summary>
        private void GetRandPeoples()
        {
            // Needs at least 4 grades with fans, so the loop can always find 3 distinct ones and
            // ends once it has them.
            if (_currRandomCount > _randomCount)
            {
                while (_listRandom.Count < _randomCount)
                {
                    // Random.Range with ints excludes the upper bound, so rand runs from 0 to
                    // _maxRandom - 1 and falls in exactly one grade's interval; zero-fan grades
                    // have empty intervals and are never hit.
                    int rand = UnityEngine.Random.Range(0, _maxRandom);
                    for (int i = 0; i < _listChance.Count; i++)
                    {
                        // A grade that is already picked stops the scan, and the while loop draws
                        // again.
                        if (rand >= (i == 0 ? 0 : _listChance[i - 1]) && rand < _listChance[i])
                        {
                            // _listChance follows Enum.GetValues, whose first grade is 1.
                            if (CheckRandomList(i + 1) && PlayerDataController.GetPlayerData().GetFansCnt((PeopleGradeE)(i + 1)) != 0)
                                _listRandom.Add(i + 1);
                            else
                                break;
                        }
                    }
                }
                SetRandomPeoples();
            }
            else
            {
                // With 3 or fewer grades holding fans, each of them is picked.
                foreach (PeopleGradeE item in Enum.GetValues(typeof(PeopleGradeE)))
                {
                    if (PlayerDataController.GetPlayerData().GetFansCnt(item) > 0)
                        _listRandom.Add((int)item);
                }
                SetRandomPeoples();
            }
        }

        /// <summary>
        /// Removes fans from the picked grades, records each grade's change for its [n] marker,
        /// shows the new total, and opens the game-over window when no fans and no auto parties
        /// remain.
        /// </summary>
        private void SetRandomPeoples()
        {
            _countMinusPeoples = 0;
            int people = 0;
            int allPeople = 0;
            // With 4 fans or fewer in total, each picked grade loses all its fans.
            if (PlayerDataController.GetPlayerData().GetAllFansCnt() <= _staticCount + 1)
            {
                for (int i = 0; i < _listRandom.Count; i++)
                {
                    PeopleGradeE item = (PeopleGradeE)_listRandom[i];
                    PlayerDataController.GetPlayerData().SetMinusPeople(item, -PlayerDataController.GetPlayerData().GetFansCnt(item));
                    PlayerDataController.GetPlayerData().RemoveFans(item, -PlayerDataController.GetPlayerData().GetFansCnt(item));
                }
            }
            else
            {
                for (int i = 0; i < _listRandom.Count; i++)
                {
                    PeopleGradeE item = (PeopleGradeE)_listRandom[i];
                    int itemFansCount = PlayerDataController.GetPlayerData().GetFansCnt(item);
                    // rand runs from 0 to 9; a grade with n fans loses when rand < n, so a grade
                    // with 3 fans loses 30% of the time and one with 10 or more always loses.
                    int rand = UnityEngine.Random.Range(0, _smallRandom);
                    allPeople = PlayerDataController.GetPlayerData().GetFansCnt(item);
                    if (rand < itemFansCount || itemFansCount > _smallRandom)
                    {
                        // Loss is ceil(2% of the grade's fans) + 3, at least 1 and at most the
                        // grade's count; e.g. 250 fans: 5 + 3 = 8; 40 fans: ceil(0.8) + 3 = 4; 3
                        // fans: 4, capped to 3.
                        double mathLog = Math.Ceiling((double)(allPeople * 2 / 100f));
                        int itemMinus = (int)mathLog + _staticCount;
                        int itemMinusCnt = itemMinus <= 1 ? 1 : itemMinus;
                        if (allPeople > 0 && itemMinusCnt > allPeople) itemMinusCnt = allPeople;
                        _countMinusPeoples += itemMinusCnt;
                        if (allPeople > 0)
                        {
                            // Both calls take the negated amount.
                            PlayerDataController.GetPlayerData().SetMinusPeople(item, -itemMinusCnt);
                            PlayerDataController.GetPlayerData().RemoveFans(item, -itemMinusCnt);
                        }
                        else
                        {
                            PlayerDataController.GetPlayerData().SetMinusPeople(item, 0);
                        }
                    }
                }
            }
            people = PlayerDataController.GetPlayerData().GetAllFansCnt();
            SetPeopleLabel(people.ToString());
            // Game over needs the window to exist, zero fans and an empty auto-party list.
            if (WindowsController.Instance.GameOverWindow != null && people == 0 && PlayerDataController.GetPlayerData().GetAutoPartyList().Count == 0)
            {
                AlienFXLightsController.Instance.PlayGameOver();
                WindowsController.Instance.GameOverWindow.TweenGameOverWindow(true, false);
            }
        }

        /// <summary>
        /// Builds the weighted draw, where each entry is the running fan total up to and including
        /// that grade. E.g. fans 5, 0, 3 give _listChance [5, 5, 8], _maxRandom 8 and
        /// _currRandomCount 2; a roll of 6 falls in [5, 8) and picks the third grade. It also
        /// resets every grade's change marker, so only this loss's changes show.
        /// </summary>
        private void SetRandomChance()
        {
            _listChance = new List<int>();
            _listRandom = new List<int>();
            _maxRandom = 0;
            _currRandomCount = 0;
            foreach (PeopleGradeE item in Enum.GetValues(typeof(PeopleGradeE)))
            {
                int itemCount = PlayerDataController.GetPlayerData().GetFansCnt(item);
                PlayerDataController.GetPlayerData().SetMinusPeople(item, 0);
                _listChance.Add(itemCount + _maxRandom);
                _maxRandom += itemCount;
                if (itemCount > 0)
                    _currRandomCount++;
            }
        }

        /// <summary>
        /// Resets every grade's marker; the rows keep showing the old markers until UpdateData
        /// rewrites them.
        /// </summary>
        public void ClearMinusPeoples()
        {
            foreach (PeopleGradeE item in Enum.GetValues(typeof(PeopleGradeE)))
            {
                PlayerDataController.GetPlayerData().SetMinusPeople(item, 0);
            }
        }

        /// <summary>
        /// Refreshes the grade rows and starts the green count-up unless a step chain is already
        /// running.
        /// </summary>
        private void AddPeoples()
        {
            _tweenColor = _green;
            foreach (PeopleGradeE item in Enum.GetValues(typeof(PeopleGradeE)))
            {
				SetPeopleLabel(item, PlayerDataController.GetPlayerData().GetFansCnt(item).ToString());
            }
            SetPeopleDuration();
            if (!_play) UpdateLabel();
        }
		
        /// <summary>
        /// One step of the count animation: after a 0.02 s tween that serves as a delay, it takes
        /// one step, updates the label and plays the flash, whose completion calls back here. Red
        /// steps count _currCount down by one; green steps show _currCount minus the steps left,
        /// e.g. 13 with 3 queued shows 11, 12, 13. With nothing left it ends the chain and, unless
        /// the run was green, resets _currCount to 0.
        /// </summary>
        private void UpdateLabel()
        {
            _play = true;

            if (_repeatCount > 0 && _peopleLabel != null)
            {
                HOTween.To(_peopleLabel.gameObject.transform, 0.02f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.Linear).OnComplete(
                    () => {
                        _repeatCount--;
                        if (_tweenColor == _red)
                        {
                            _currCount--;
                            SetPeopleLabel(_currCount.ToString());
                            AnimatePeopleChanges();
                        }
                        else
                        {
							SetPeopleLabel((_currCount - _repeatCount).ToString());
							AnimatePeopleChanges();
                        }
                    }));
            }
            else
            {
                _play = false;
                if (_tweenColor != _green)
                {
                    _currCount = 0;
                }
            }
        }

        /// <summary>
        /// Rebuilds and replays the people flash, whose completion re-enters UpdateLabel.
        /// </summary>
        private void AnimatePeopleChanges()
        {
            InitPeopleTween();
            _peopleTween.Restart();
        }

        private void AnimateMessage()
        {
            InitMessageTween();
            _messageTween.Restart();
        }

		/// <summary>
		/// Kills the sequences and the tweens on the people label, and unregisters InputUpdate so
		/// it no longer runs each frame for this window.
		/// </summary>
		public override void Destruct()
        {
            base.Destruct();
            if (_peopleTween != null)
                _peopleTween.Kill();
            if (_messageTween != null)
                _messageTween.Kill();

            _likeTween.Kill();
            HOTween.Kill(_peopleLabel);
            FrameCreator.RemoveNormal(InputUpdate);
            _isWinScreen = false;
            _earthButton.Destruct();
            _earthSpriteActive = null;
            _earthSpriteNormal = null;
            _notificationSprite = null;
            _peopleList.Clear();
			_daysList.Clear();
            _listChance.Clear();
            _listRandom.Clear();
            _moneyBg = null;
        }
    }
}
