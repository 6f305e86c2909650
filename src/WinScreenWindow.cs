/*
 * Builds and runs the post-party results screen. Init loads the prefab, wraps each child group in
 * a helper object and calls UpdateData, which fills the statistics from CalculationController,
 * reports quest, analytics and achievement values, then resets the calculation state. Content
 * stays hidden until PlayDelay counts down and calls Play, which shows everything and starts
 * staggered HOTween fly-in animations. The Next action, by button, gamepad or Return, has two
 * stages: first it finishes the progress bar, then it saves and leaves. On leaving, the static
 * unlock helpers either load the disco ball scene with queued reward cards or fade to the world
 * map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.View.Interface.DiscoBall;
using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows;

public class WinScreenWindow : WindowBase
{
    private UILabel _roomLabel;
    private UILabel _themeLabel;
    private UILabel _dateLabel;
    private GameObject _discoBall;
    private GameObject _discoSphere;
    private UISprite _locationIcon;
    private UISprite _themeIcon;
    private ButtonBase _nextButton;
    private GameObject _titleGroup;
    /// <summary>
    /// Player level when the window opened; it is also written back as the previous level in Init.
    /// </summary>
    private int _startLevel;
    /// <summary>
    /// Star count copied from the win data in UpdateData, applied only when the stars tween
    /// completes.
    /// </summary>
    private int _activeStarts;
    private UITexture _redFlare1;
    private UITexture _redFlare2;
    private UITexture _redFlare3;
    private ProgressBarLevel _progressBarLevel;
    private WinStatisticGroup _statisticGroup;
    private WinLevelGroup _levelGroup;
    private WinStarsGroup _starsGroup;
    private WinLikeGroup _likeGroup;
    private WinPeopleGroup _peopleGroup;
    private WinBackgroundGroup _backgroundGroup;

    /// <summary>
    /// Everything else in the window needs these lookups, so Init must run before UpdateData,
    /// PlayDelay or any tween. The child names must exist in the prefab under DragContent.
    /// </summary>
    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        // Uses the controller's cached root when there is one, otherwise finds it by tag.
        var parentObject = WindowsController.NguiRoot == null ? GameObject.FindGameObjectWithTag("NguiRoot")
            : WindowsController.NguiRoot.gameObject;
        var winPref = Resources.Load<GameObject>("Windows/WinScreenWindow/WinScreenWindow");
        var addedWindowGo = NGUITools.AddChild(parentObject, winPref);
        var winUiPanel = addedWindowGo.GetComponent<UIPanel>();
        // The base Init must run before DragContent is used below.
        base.Init(winUiPanel, windowtid);

        // Title and labels.
        _titleGroup = GOManager.GetChildByName(DragContent.gameObject, "TitleGroup");
        _roomLabel = GOManager.GetChildByName(_titleGroup, "LocationLabel").GetComponent<UILabel>();
        _themeLabel = GOManager.GetChildByName(_titleGroup, "ThemeLabel").GetComponent<UILabel>();
        _dateLabel = GOManager.GetChildByName(_titleGroup, "DateLabel").GetComponent<UILabel>();

        var statisticsGroup = GOManager.GetChildByName(DragContent.gameObject, "StatisticGroup");
        _statisticGroup = new WinStatisticGroup(statisticsGroup);
        _statisticGroup.InitButtonHints();

        var level = GOManager.GetChildByName(DragContent.gameObject, "LevelGroup");
        _levelGroup = new WinLevelGroup(level);

        var likeCounter = GOManager.GetChildByName(DragContent.cachedGameObject, "LikeGroup");
        _likeGroup = new WinLikeGroup(likeCounter);

        var progressBar = GOManager.GetChildByName(DragContent.gameObject, "ProgressBar");
        _progressBarLevel = new ProgressBarLevel(progressBar);
        // The progress bar keeps a link to the like group.
        _progressBarLevel.SetRefWinLikeGroup(_likeGroup);

        var stars = GOManager.GetChildByName(DragContent.gameObject, "StarsGroup");
        _starsGroup = new WinStarsGroup(stars);

        var peopleListGroup = GOManager.GetChildByName(DragContent.cachedGameObject, "PeopleGroup");
        _peopleGroup = new WinPeopleGroup(peopleListGroup);

        var backgroundGroup = GOManager.GetChildByName(DragContent.cachedGameObject, "BackgroundGroup");
        _backgroundGroup = new WinBackgroundGroup(backgroundGroup);

        _locationIcon = GOManager.GetChildByName(DragContent.gameObject, "LocationIcon").GetComponent<UISprite>();
        _themeIcon = GOManager.GetChildByName(DragContent.gameObject, "ThemeIcon").GetComponent<UISprite>();

        // Get disco ball.
        _discoBall = GameObject.FindGameObjectWithTag("DiscoBall");

        // Get Next button.
        var nextButton = GOManager.GetChildByName(DragContent.gameObject, "NextButton").GetComponent<UIButton>();
        _nextButton = AddButton(nextButton, ClickNextButtonAction, "button");
        _nextButton.SetHoverEnter(NextHoverEnterAction);
        _nextButton.SetHoverExit(NextHoverExitAction);
        _nextButton.SetLabel(Lang.Transl("next").ToUpper());

        _redFlare1 = GOManager.GetChildByName(DragContent.gameObject, "RedFlare1").GetComponent<UITexture>();
        _redFlare2 = GOManager.GetChildByName(DragContent.gameObject, "RedFlare2").GetComponent<UITexture>();
        _redFlare3 = GOManager.GetChildByName(DragContent.gameObject, "RedFlare3").GetComponent<UITexture>();
        _discoSphere = GOManager.GetChildByName(_discoBall, "Sphere");

        // Registers InputUpdate with the frame loop through the override below, so Next works from
        // the keyboard or a gamepad.
        ShowInWindow(null);

        // Statistics are computed here, before anything is visible, and UpdateData resets
        // CalculationController at its end, so calling it a second time would read reset values.
        UpdateData();

        // Hides all content until Play reveals it.
        ShowContentAll(false);
        _startLevel = PlayerDataController.GetPlayerData().GetLevel();
        PlayerDataController.GetPlayerData().SetPrevLevel(_startLevel);
        CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
        return this;
    }

    private void InputUpdate()
    {
        // A null active device is checked first, so the Return key still works with no controller
        // attached.
        if ((InputManager.ActiveDevice != null && InputManager.ActiveDevice.Action1.WasPressed)
            || Input.GetKeyDown(KeyCode.Return))
        {
            ClickNextButtonAction();
        }
    }

    public WinLevelGroup GetLevelGroup()
    {
        return _levelGroup;
    }

    public override void ShowInWindow(Action onShow = null)
    {
        base.ShowInWindow(onShow);
        // Pairs with the removal in HideOutWindow and Destruct, so InputUpdate only polls while
        // the window is shown.
        FrameCreator.AddNormal(InputUpdate);
    }

    public override void HideOutWindow(Action onHide = null)
    {
        base.HideOutWindow(onHide);
        FrameCreator.RemoveNormal(InputUpdate);
    }

    private void NextHoverExitAction()
    {
        CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
    }

    private void NextHoverEnterAction()
    {
        CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
    }

    public void ClickNextButtonAction()
    {
        // The first press while the level bar is still animating jumps it to its final value. Only
        // a later press, after isComplete is set, leaves the screen.
        if (!_progressBarLevel.isComplete)
        {
            _progressBarLevel.SetInstProgressValue();
        }
        else
        {
            // Analytics are sent before windows are destroyed and likes reset.
            GetAnalysticLevel();

            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
            WindowsController.DestroyAllWindows();
            PlayerDataController.ResetLikesCnt();

            // When an unlock is pending, that call itself loads the disco ball scene. Otherwise
            // the screen fades out, tears down this window, kills all tweens and opens the world
            // map.
            if (!СanOpenObjects())
            {
                ShadowNguiController.FadeIn(0.5f, () =>
                {
                    Destruct();
                    HOTween.Kill();
                    SceneManager.LoadScene("WorldMapRes");
                }, ShadowNguiController.LoaderImageE.Logo);
            }

            // Runs in both branches right away, before the fade callback. SceneManager.LoadScene
            // does not switch scenes until the end of the frame, so this save still runs.
            PlayerDataController.SavePlayerData();
        }
    }

    /// <summary>
    /// Works off the count of levels whose unlock rewards are still pending. It first tries the
    /// oldest pending level. If that level queues no cards, it steps forward one level at a time by
    /// lowering the counter, because ObjectsOpen derives its level from it. Example: level 10 with
    /// 3 pending tries level 7, then 8, 9 and 10. Returns true only when it has queued cards and
    /// started loading the disco ball scene.
    /// </summary>
    public static bool СanOpenObjects()
    {
        if (PlayerDataController.ObjectsNeedOpen > 0)
        {
            if (ObjectsOpen() > 0)
            {
                // This level's rewards are now queued, so it is removed from the pending count
                // before the scene change.
                PlayerDataController.ObjectsNeedOpen--;
                PlayerDataController.GetPlayerData().NextPrevLevel();
                HOTween.Kill();
                SceneManager.LoadScene("DiscoBallTest");
                return true;
            }

            // The loop bound is copied first, because the counter it would read is lowered inside
            // the loop.
            var l = PlayerDataController.ObjectsNeedOpen;
            for (var i = 0; i < l; i++)
            {
                PlayerDataController.ObjectsNeedOpen--;

                if (ObjectsOpen() > 0)
                {
                    // The level just found is consumed here too, but the counter is never taken
                    // below zero.
                    if (PlayerDataController.ObjectsNeedOpen > 0) PlayerDataController.ObjectsNeedOpen--;
                    PlayerDataController.GetPlayerData().NextPrevLevel();
                    HOTween.Kill();
                    SceneManager.LoadScene("DiscoBallTest");
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Queues up to three reward cards for the level at current level minus pending count. Returns
    /// how many unopened candidates were found, which can be more than were queued.
    /// </summary>
    public static int ObjectsOpen()
    {
        List<int> themes = null;
        List<int> persons = null;
        List<int> rooms = null;

        // Example: level 10 with 2 pending gives level index 8.
        var levelIndex = PlayerDataController.GetPlayerData().GetLevel() - PlayerDataController.ObjectsNeedOpen;

        var tag = PartyData.GetLevelTag(levelIndex);

        // A level tag of room or theme, in any letter case, limits the rewards to that kind. Any
        // other tag, or none, mixes themes, persons and rooms.
        if (!string.IsNullOrEmpty(tag) && tag.ToLower() == "room")
        {
            rooms = PlayerDataController.GetNotOpenRoom(3, levelIndex, true);
        }
        else if (!string.IsNullOrEmpty(tag) && tag.ToLower() == "theme")
        {
            themes = PlayerDataController.GetNotOpenTheme(3, levelIndex, true, 92);
        }
        else
        {
            themes = PlayerDataController.GetNotOpenTheme(3, levelIndex, false, 92);
            persons = PlayerDataController.GetNotOpenPerson(3, levelIndex);
            rooms = PlayerDataController.GetNotOpenRoom(3, levelIndex, false);
        }

        var hasThemes = themes != null && themes.Count > 0;
        var hasRooms = rooms != null && rooms.Count > 0;
        var hasPerosns = persons != null && persons.Count > 0;

        var tl = themes == null ? 0 : themes.Count;
        var rl = rooms == null ? 0 : rooms.Count;
        var pl = persons == null ? 0 : persons.Count;

        // Total number of candidates across the lists; lists that were not requested count as
        // zero.
        var allLevels = tl + rl + pl;

        // With one to three candidates every one becomes a card, with themes queued first, then
        // rooms, then persons.
        if (allLevels > 0 && allLevels <= 3)
        {
            if (hasThemes) themes.ForEach(CreateThemeDataCard);
            if (hasRooms) rooms.ForEach(CreateRoomDataCard);
            if (hasPerosns) persons.ForEach(CreatePersonDataCard);
        }
        else if (allLevels > 3)
        {
            var i = 0;
            while (i < 3)
            {
                // Re-checked on every pass, because removals can empty a list.
                hasThemes = themes != null && themes.Count > 0;
                hasRooms = rooms != null && rooms.Count > 0;
                hasPerosns = persons != null && persons.Count > 0;

                // A roll of 0 to 32 picks a theme, 34 to 65 picks a room, and any other roll falls
                // through to persons. Each branch also takes over when the other lists are empty.
                var rnd = UnityEngine.Random.Range(0, 100);

                if (hasThemes && (rnd < 33 || (!hasRooms && !hasPerosns)))
                {
                    var id = themes[UnityEngine.Random.Range(0, themes.Count)];
                    CreateThemeDataCard(id);
                    themes.Remove(id);
                    ++i;
                    continue;
                }

                if (hasRooms && ((rnd > 33 && rnd < 66) || (!hasPerosns && !hasThemes)))
                {
                    var id = rooms[UnityEngine.Random.Range(0, rooms.Count)];
                    CreateRoomDataCard(id);
                    rooms.Remove(id);
                    ++i;
                    continue;
                }

                // If no branch matches, nothing is picked and i does not advance, so the loop
                // rolls again.
                if (hasPerosns)
                {
                    var id = persons[UnityEngine.Random.Range(0, persons.Count)];
                    CreatePersonDataCard(id);
                    persons.Remove(id);
                    ++i;
                }
            }
        }

        return allLevels;
    }

    /// <summary>
    /// The stars group is always set inactive here, whatever the state.
    /// </summary>
    private void ShowContentAll(bool state)
    {
        _levelGroup.SetActive(state);
        _progressBarLevel.clip.SetActive(state);
        _titleGroup.SetActive(state);
        _statisticGroup.SetActive(state);
        _starsGroup.SetActive(false);
        _peopleGroup.SetActive(state);

        _nextButton.GetButtonComp().gameObject.SetActive(state);
        _themeIcon.cachedGameObject.SetActive(state);
        _locationIcon.cachedGameObject.SetActive(state);

        _discoBall.SetActive(state);

        _redFlare1.cachedGameObject.SetActive(state);
        _redFlare2.cachedGameObject.SetActive(state);
        _redFlare3.cachedGameObject.SetActive(state);
    }

    /// <summary>
    /// The three card builders differ only in the reward type. The IdKey joins that type with the
    /// id, and the reward is handed to DiscoBallController for the disco ball scene to show.
    /// </summary>
    private static void CreateThemeDataCard(int id)
    {
        var qr = new QuestReward
        {
            Value = id,
            IdKey = QuestReward.RewardType.ThemeToOpen + id.ToString(),
            Type = QuestReward.RewardType.ThemeToOpen
        };

        DiscoBallController.AddDataToShow(qr);
    }

    private static void CreateRoomDataCard(int id)
    {
        var qr = new QuestReward
        {
            Value = id,
            IdKey = QuestReward.RewardType.RoomToOpen + id.ToString(),
            Type = QuestReward.RewardType.RoomToOpen
        };

        DiscoBallController.AddDataToShow(qr);
    }

    private static void CreatePersonDataCard(int id)
    {
        var qr = new QuestReward
        {
            Value = id,
            IdKey = QuestReward.RewardType.PersonToOpen + id.ToString(),
            Type = QuestReward.RewardType.PersonToOpen
        };

        DiscoBallController.AddDataToShow(qr);
    }

    /// <summary>
    /// Counts delay down by one on each frame callback, then plays once and unregisters itself.
    /// Example: a delay of 2.5 goes 1.5, 0.5 and then -0.5, so Play runs on the fourth call. A
    /// delay of zero or less plays on the first call.
    /// </summary>
    public void PlayDelay(float delay, Action OnComplete)
    {
        // The lambda is declared null first so it can refer to itself when it unregisters.
        Action process = null;
        process = () =>
        {
            if (delay > 0)
            {
                delay--;
            }
            else
            {
                Play();
                FrameCreator.RemoveNormal(process);
                if (OnComplete != null) OnComplete();
            }
        };

        FrameCreator.AddNormal(process);
    }

    /// <summary>
    /// Reads the live party totals from CalculationController into PartyData.WinScreenData, pushes
    /// them to the statistics panel, quests, analytics and achievements, and finally resets
    /// CalculationController. If there is no win data, it logs and returns before the reset.
    /// </summary>
    public void UpdateData()
    {
        var winData = PartyData.WinScreenData;
        if (winData == null)
        {
            Debug.Log("WinScreen data=NULL");
            return;
        }

        _themeLabel.text = PartyData.GetThemeData(winData.ThemeType).name.ToUpper();
        _roomLabel.text = PartyData.GetRoomData(winData.RoomType).name.ToUpper();
        // The date is formatted with the current localisation culture, so the month name follows
        // the game language.
        _dateLabel.text = winData.Date.ToString("dd MMM yyyy", Localisator.GetCulture());

        _themeIcon.spriteName = winData.ThemeSpriteName;
        _locationIcon.spriteName = winData.LocationIconSpriteName;
        _locationIcon.MakePixelPerfect();
        // MakePixelPerfect resets the sprite size, so the fixed scale of 3 is applied after it.
        _locationIcon.cachedTransform.localScale = new Vector3(3f, 3f, 3f);

        _activeStarts = winData.Stars;

        var comes = CalculationController.AllVisitorsPayOnParty;
        winData.Comes = comes;

        if (comes > CalculationController.InvitedPeopleCountMod)
        {
            winData.Comes = comes;
        }

        _statisticGroup.SetComes(winData.Comes);

        winData.Profit = CalculationController.Profit;
        // Supply cost is added to any amount already spent, while profit and invest are
        // overwritten.
        winData.Spent += CalculationController.SupplyCost;
        winData.Invest = CalculationController.EquipmentCost;

        _statisticGroup.SetInvestments(winData.Invest);

        _statisticGroup.SetExpenses(winData.Spent);

        // Visitors counted as coming but missing from the final visitor count, never negative.
        var dontComes = winData.Comes - CalculationController.FinalCountPartyVisitors;
        dontComes = dontComes <= 0 ? 0 : dontComes;
        winData.DontComes = dontComes;

        winData.Thrilled = CalculationController.Enjoyed;
        _statisticGroup.SetThrilled(winData.Thrilled);

        var disappointment = CalculationController.GetAllDisappointmentCount();

        // Disappointed guests are capped at those who came and were not thrilled. Example: 20
        // came, 15 thrilled and 8 raw disappointed gives 5.
        if (disappointment > comes - winData.Thrilled)
        {
            disappointment = comes - winData.Thrilled;
        }

        disappointment = disappointment <= 0 ? 0 : disappointment;
        winData.Disappointed = disappointment;

        // Enjoyed is what is left after thrilled and disappointed. In the example above that is 20
        // - 15 - 5 = 0, and it is floored at zero.
        winData.Enjoyed = comes - winData.Thrilled - winData.Disappointed;
        winData.Enjoyed = winData.Enjoyed >= 0 ? winData.Enjoyed : 0;
        _statisticGroup.SetEmployed(winData.Enjoyed);

        winData.Likes = PlayerDataController.GetPlayerData().GetLikes();

        #region QuestStat

        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.PartyCost, winData.Invest);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.HypeLessCheck, WindowsController.Instance.FunBarWindow.GetHype(), false);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.VisitorsCount, winData.Comes);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.EnjoyedCount, winData.Enjoyed, false);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.MissingFoodCount, 0, false);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.RessuplyAlcoCount, 0, false);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.RessuplyCount, 0, false);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.TablesCount, 0, false);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.SpeakerCount, 0, false);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.AlcoBarCount, 0, false);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.FightsCount, 0, false);
        // Most of these triggers send zero, with false as the third argument, for counters that
        // this screen only reports.
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.NotProlongParty, 0, false, true);

        _peopleGroup.UpdatePeopleQuest();

        #endregion

        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.PartyCount, 1, false);
        AnalyticsController.SendAnalyticsEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "PartyFlow", "PartyWizard", "CompleteParty", 1);

        winData.DisappointedData = new List<LineHintData>();

        LineHintData line;

        int percent = 0;
        int sum = 0;

        var disCountByMod = CalculationController.GetDisCountByMod();

        var modC = 0;
        modC = 0;
        // Builds the disappointment breakdown for hints. Each status mod with a non-zero count,
        // except Empty and Line, gets its share of the capped total, truncated to an integer.
        foreach (NpcStatusDataController.StatusModE item in Enum.GetValues(typeof(NpcStatusDataController.StatusModE)))
        {
            modC = CalculationController.GetDisByMod(item);

            if (modC != 0 && item != NpcStatusDataController.StatusModE.Empty && item != NpcStatusDataController.StatusModE.Line)
            {
                // Example: a total of 8 with a mod count of 3 gives 100 / 8 * 3 = 37.5, stored as
                // 37.
                percent = (int)((float)100 / disappointment * modC);
				sum = sum + percent;
                HintData hint = PartyData.GetHintData(item.ToString());
				line = new LineHintData(percent + "%", "" + Lang.Transl("Reason") + ": " + hint.title,
                    Color.green, Color.white);
                winData.DisappointedData.Add(line);
            }
        }

        // Truncation and unlisted causes leave a gap, which goes to a general reason line.
        // Example: two mods at 37% each leave 26%.
        if (sum < 100 && (disappointment > 0))
        {
            percent = 100 - sum;
            line = new LineHintData(percent + "%", Lang.Transl("hated the party in general"),
	            Color.green, Color.white);
            winData.DisappointedData.Add(line);
        }

        // With no disappointment the breakdown is cleared, so no percentage lines are shown.
        if (disappointment <= 0) winData.DisappointedData = new List<LineHintData>();

        disappointment = disappointment >= comes ? comes : disappointment;

        winData.Disappointed = disappointment;
        _statisticGroup.Setdisappointed(disappointment);

        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.DisapointedCount, winData.Disappointed, false);
        _peopleGroup.UpdateValues();

        _statisticGroup.SetIncome(CalculationController.Profit);

        // The net total is profit minus everything spent. It feeds the total label, the analytics
        // event and the success achievement.
        var income = CalculationController.Profit - winData.Spent;
        _statisticGroup.SetTotal(income);
        AnalyticsController.SendAnalyticsEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "PartyFlow", "WinScreen", "Profit", income);

        CheckAchievements(income);

        _levelGroup.SetLevelLabel(PlayerDataController.GetPlayerData().GetLevel());

        CalculationController.PrintDebugBalanceData();
        // Clears the party totals, so this must stay the last step after every value above has
        // been read.
        CalculationController.ResetAllValues();
    }

    private void GetAnalysticLevel()
    {
        AnalyticsController.SendAnalyticsEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "Leveling", "GetLevel", "Level", PlayerDataController.GetPlayerData().GetLevel());

        // Levels 1 to 3 also send a separate tutorial scene event.
        if (PlayerDataController.GetPlayerData().GetLevel() == 1)
        {
            AnalyticsController.AddCategoryEvent("Tutorial", "LoadScene", "Level1");
        }
        if (PlayerDataController.GetPlayerData().GetLevel() == 2)
        {
            AnalyticsController.AddCategoryEvent("Tutorial", "LoadScene", "Level2");
        }
        if (PlayerDataController.GetPlayerData().GetLevel() == 3)
        {
            AnalyticsController.AddCategoryEvent("Tutorial", "LoadScene", "Level3");
        }
    }

    /// <summary>
    /// Called only through PlayDelay. ShowContentAll comes first, so each tween below starts from a
    /// visible object.
    /// </summary>
    private void Play()
    {
        ShowContentAll(true);
        TweenTitleGroup();
        DiscoBallTween();
        TweenStatisticGroup();
        TweenLocationIcon();
        TweenThemeIcon();
        TweenLevelGroup();
        TweenLikeGroup();
        TweenButton();
        TweenStarsGroup();
        TweenProgressBar();
        TweenRedFlare();
        TweenPeopleGroup();
    }

    #region Tweens

    /// <summary>
    /// Each tween helper records the object's final position, moves it off by an offset and tweens
    /// it back, with false meaning an absolute target. Delays stagger the entries: no delay for the
    /// title, statistics and people groups, then 0.2 s location, 0.3 s likes, 0.4 s theme, level
    /// and stars, 0.6 s button and flares, and 0.8 s progress bar.
    /// </summary>
    private void TweenTitleGroup()
    {
        var newPos = _titleGroup.transform.localPosition;
        _titleGroup.transform.localPosition += new Vector3(0, 200);
        _titleGroup.transform.localScale = new Vector3(3f, 3f, 1f);
        HOTween.To(_titleGroup.transform, 0.5f, new TweenParms().Prop("localPosition", newPos, false));
        HOTween.To(_titleGroup.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f), false));
    }

    private void TweenPeopleGroup()
    {
        var newPos = _peopleGroup.cachedTransform.localPosition;
        _peopleGroup.cachedTransform.localPosition += new Vector3(100, 200);
        _peopleGroup.cachedTransform.localScale = new Vector3(3f, 3f, 1f);
        HOTween.To(_peopleGroup.cachedTransform, 0.5f, new TweenParms().Prop("localPosition", newPos, false));
        HOTween.To(_peopleGroup.cachedTransform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f), false));
    }

    private void DiscoBallTween()
    {
        var newPos = _discoBall.transform.localPosition;
        _discoBall.transform.localPosition += new Vector3(0, 150);

        HOTween.To(_discoBall.transform, 2f,
            new TweenParms().Prop("localPosition", newPos, false).Ease(EaseType.EaseOutCubic));
        // The sphere rotation is relative, a further -360 degrees each 15 s, and loops forever
        // until HOTween.Kill.
        HOTween.To(_discoSphere.transform, 15f,
            new TweenParms().Prop("eulerAngles", new Vector3(0f, -360f, 0f), true).Loops(-1).Ease(EaseType.Linear));
    }

    private void TweenStatisticGroup()
    {
        var newPos = _statisticGroup.cachedTransform.localPosition;
        // The statistics group starts tilted 30 degrees and levels out over 0.6 s, slightly longer
        // than its 0.5 s move and scale tweens.
        _statisticGroup.cachedTransform.eulerAngles = new Vector3(30f, 0f, 0f);
        _statisticGroup.cachedTransform.localPosition += new Vector3(0, -200);
        _statisticGroup.cachedTransform.localScale = new Vector3(3f, 3f, 1f);
        HOTween.To(_statisticGroup.cachedTransform, 0.5f,
            new TweenParms().Prop("localPosition", newPos, false).Ease(EaseType.EaseOutCubic));
        HOTween.To(_statisticGroup.cachedTransform, 0.5f,
            new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f), false));
        HOTween.To(_statisticGroup.cachedTransform, 0.6f, new TweenParms()
            .Prop("eulerAngles", new Vector3(0f, 0f, 0f), false));
    }

    private void TweenLocationIcon()
    {
        var newPos = _locationIcon.cachedTransform.localPosition;
        _locationIcon.transform.localPosition += new Vector3(-400f, 400f, 0f);

        HOTween.To(_locationIcon.transform, 0.5f,
            new TweenParms().Prop("localPosition", newPos, false).Ease(EaseType.EaseOutCubic).Delay(0.2f));
    }

    private void TweenThemeIcon()
    {
        var newPos = _themeIcon.cachedTransform.localPosition;
        // The icon starts at scale 0.8 and flies in linearly. Once it lands, a 0.05 s tween pops
        // it to 1.6.
        _themeIcon.transform.localPosition += new Vector3(-500f, 350f, 0f);
        _themeIcon.cachedTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        HOTween.To(_themeIcon.transform, 0.3f,
            new TweenParms().Prop("localPosition", newPos, false).Ease(EaseType.Linear).Delay(0.4f)
                .OnComplete(() =>
                {
                    HOTween.To(_themeIcon.cachedTransform, 0.05f,
                        new TweenParms()
                            .Prop("localScale", new Vector3(1.6f, 1.6f, 1.6f), false)
                            .Ease(EaseType.EaseInBack));
                }));
    }

    private void TweenButton()
    {
        var newPos = _nextButton.GetButtonComp().transform.localPosition;
        _nextButton.GetButtonComp().transform.localPosition += new Vector3(200f, -200f, 0);

        HOTween.To(_nextButton.GetButtonComp().transform, 0.5f,
            new TweenParms().Prop("localPosition", newPos, false).Ease(EaseType.EaseOutCubic).Delay(0.6f));
    }

    private void TweenLevelGroup()
    {
        var newPos = _levelGroup.cachedTransform.localPosition;
        _levelGroup.cachedTransform.localPosition += new Vector3(-300f, -300f, 0f);

        HOTween.To(_levelGroup.cachedTransform, 0.5f,
            new TweenParms().Prop("localPosition", newPos, false).Ease(EaseType.EaseOutCubic).Delay(0.4f));
    }

    private void TweenLikeGroup()
    {
        var newPos = _likeGroup.cachedTransform.localPosition;
        _likeGroup.cachedTransform.localPosition += new Vector3(-150f, -200f, 0f);

        HOTween.To(_likeGroup.cachedTransform, 0.5f,
            new TweenParms().Prop("localPosition", newPos, false).Ease(EaseType.EaseOutCubic).Delay(0.3f));
    }

    private void TweenStarsGroup()
    {
        // Stars are switched off before the fly-in and lit up to the stored count only when it
        // completes.
        _starsGroup.DeActivateStars();
        var newPos = _starsGroup.cachedTransform.localPosition;
        _starsGroup.cachedTransform.localPosition += new Vector3(0f, 0f, -180f);

        HOTween.To(_starsGroup.cachedTransform, 0.5f,
            new TweenParms().Prop("localPosition", newPos, false).Ease(EaseType.EaseOutCubic).Delay(0.4f)
                .OnComplete(() =>
                {
                    _starsGroup.ActivateStars(_activeStarts);
                }));
    }

    private void TweenProgressBar()
    {
        // The bar is reset before its fly-in, and its value tween starts only after the bar lands,
        // which drives the isComplete check in the Next action.
        _progressBarLevel.Reset();

        var newPos = _progressBarLevel.clip.transform.localPosition;
        _progressBarLevel.clip.transform.localPosition += new Vector3(-50f, -250f, 0f);

        HOTween.To(_progressBarLevel.clip.transform, 0.4f,
            new TweenParms().Prop("localPosition", newPos, false)
                .Ease(EaseType.EaseOutCubic).Delay(0.8f)
                .OnComplete(_progressBarLevel.TweenProgressBarValue));
    }

    private void TweenRedFlare()
    {
        // Flares start a screen width off to alternating sides. Two relative moves of 1920 each
        // carry them to the centre and then off the far side. Example: flare 1 goes from 1920 to 0
        // to -1920.
        _redFlare1.transform.localPosition = new Vector3(1920f, _redFlare1.cachedTransform.localPosition.y, _redFlare1.cachedTransform.localPosition.z);
        _redFlare2.cachedTransform.localPosition = new Vector3(-1920f, _redFlare2.cachedTransform.localPosition.y, _redFlare2.cachedTransform.localPosition.z);
        _redFlare3.cachedTransform.localPosition = new Vector3(1920f, _redFlare3.cachedTransform.localPosition.y, _redFlare3.cachedTransform.localPosition.z);

        HOTween.To(_redFlare1.cachedTransform, 1f,
            new TweenParms().Prop("localPosition", new Vector3(-1920f, 0f, 0f), true).Ease(EaseType.EaseOutCirc).Delay(0.6f)
                .OnComplete(() =>
                {
                    HOTween.To(_redFlare1.cachedTransform, 0.8f,
                        new TweenParms().Prop("localPosition", new Vector3(-1920f, 0f, 0f), true).Ease(EaseType.EaseInCirc).Delay(0.05f));
                }));
        HOTween.To(_redFlare2.cachedTransform, 1f,
            new TweenParms().Prop("localPosition", new Vector3(1920f, 0f, 0f), true).Ease(EaseType.EaseOutCirc).Delay(0.6f)
                .OnComplete(() =>
                {
                    HOTween.To(_redFlare2.cachedTransform, 0.8f,
                        new TweenParms().Prop("localPosition", new Vector3(1920f, 0f, 0f), true).Ease(EaseType.EaseInCirc).Delay(0.05f));
                }));
        HOTween.To(_redFlare3.cachedTransform, 1f,
            new TweenParms().Prop("localPosition", new Vector3(-1920f, 0f, 0f), true).Ease(EaseType.EaseOutCirc).Delay(0.6f)
                .OnComplete(() =>
                {
                    HOTween.To(_redFlare3.cachedTransform, 0.8f,
                        new TweenParms().Prop("localPosition", new Vector3(-1920f, 0f, 0f), true).Ease(EaseType.EaseInCirc).Delay(0.05f));
                }));
    }

    #endregion Tweens

    /// <summary>
    /// A positive net total counts toward the success-party achievement, and zero or a loss resets
    /// it.
    /// </summary>
    private void CheckAchievements(int total)
    {
        if (total > 0)
        {
            AchievementController.Instance.ProcessAchievement(StatsAndAchievements.EClientGameState.SuccessParty);
        }
        else
        {
            AchievementController.Instance.ResetAchievement(StatsAndAchievements.EClientGameState.SuccessParty);
        }
    }

    public override void Destruct()
    {
        // HOTween.Kill with no arguments stops every running tween, including the looping sphere
        // rotation, so none can act on destroyed objects.
        HOTween.Kill();
        // Stops input polling, so a key press can no longer trigger the Next action on a destroyed
        // window.
        FrameCreator.RemoveNormal(InputUpdate);
        base.Destruct();
        _nextButton.Destruct();
        _progressBarLevel.Destruct();
        _statisticGroup.Destruct();
        _starsGroup.Destruct();
        _likeGroup.Destruct();
        _backgroundGroup.Destruct();
    }
}
