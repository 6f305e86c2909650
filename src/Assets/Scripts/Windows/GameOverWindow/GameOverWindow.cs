/*
 * Builds the end-of-game summary window and fills it with totals, records and rank names taken
 * from the player's previous parties. Init loads the prefab, finds every caption and count label,
 * copies the rank table, and then runs GetData and FillLabel. GetData computes the figures and
 * picks the rank names from three groups of the rank table. FillLabel writes the labels and may
 * shift the count column right. TweenGameOverWindow runs the same two steps again before scaling
 * the window in as a win or loss screen, and it scales the window out when hiding.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Engine;
using Holoville.HOTween;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Windows.WinScreenWindow;
using System;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Workshop.Windows;

namespace Assets.Scripts.Windows.GameOverWindow
{
  public class GameOverWindow : WindowBase
  {
    private UISprite _shadow;
    private UITexture _backGround;

    /// <summary>
    /// The content's scale from the prefab, used as the target when the show tween grows the window
    /// from zero.
    /// </summary>
    private Vector3 _scale;

    /// <summary>
    /// True when no show tween is running. It is cleared while the window grows in, so repeated
    /// show calls during the tween are ignored.
    /// </summary>
    private bool _showed = true;

    private UILabel _label;
    private UILabel _labelFans;
    private UILabel _fansCnt;
    private UILabel _labelMoney;
    private UILabel _moneyCnt;
    private UILabel _titleLabel;
    private UILabel _labelLikes;
    private UILabel _likesCnt;
    private UILabel _labelLevel;
    private UILabel _levelCnt;
    private UILabel _labelDays;
    private UILabel _daysCnt;
    private UILabel _labelHighestFund;
    private UILabel _highestFundCnt;
    private UILabel _labelHighestLikes;
    private UILabel _highestLikesCnt;
    private UILabel _labelFansRank;
    private UILabel _fansRankCnt;
    private UILabel _labelMoneyRank;
    private UILabel _moneyRankCnt;
    private UILabel _labelDaysRank;
    private UILabel _daysRankCnt;
    private UILabel _achived;
    private UILabel _achivedtext;

    private TimeSpan _daysCount;
    private int _cash;
    private int _likes;
    private int _fundParty;
    private int _likesParty;
    private string _fansRankName;
    private string _moneyRankName;
    private string _daysRankName;
    private int ProcessableMonth;
    /// <summary>
    /// Count labels collected by SetLabelText; SepPosLabel shifts them all together.
    /// </summary>
    private List<UILabel> _labelList;
    private int _allFans;
    /// <summary>
    /// Only ever grows, so it holds the widest caption seen over all fills.
    /// </summary>
    private int _maxWidth;

    /// <summary>
    /// How far the count column moves right each time SepPosLabel finds an overlap.
    /// </summary>
    private Vector3 _offset = new Vector3(50, 0, 0);

    private ButtonBase _startButton;
    private ButtonBase _mainMenuButton;

    /// <summary>
    /// The rank table is read as three groups of this size: fans at [0, 10), days at [10, 20) and
    /// money at [20, 30). The table therefore needs at least 30 entries.
    /// </summary>
    private int _lengthGroup = 10;

    private List<GameRanks> _gameRankList = new List<GameRanks>();

    private Texture _loseTexture;
    private Texture _winTexture;


    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
      // Unlike the hint window, this always looks up the root by its tag.
      GameObject nguiRoot = GameObject.FindGameObjectWithTag("NguiRoot");
      GameObject obj = NGUITools.AddChild(nguiRoot, Resources.Load<GameObject>("Windows/GameHUDWindow/GameOverWindow"));
      var p = obj.GetComponent<UIPanel>();
      base.Init(p, windowtid);

      _shadow = GOManager.GetChildByName(Clip.gameObject, "Shadow").GetComponent<UISprite>();

      _backGround = GOManager.GetChildByName(DragContent.gameObject, "Loader").GetComponent<UITexture>();

      _loseTexture = Resources.Load<Texture>("Textures/gameOver_FHD");
      _winTexture = Resources.Load<Texture>("Textures/winner_FHD");

      // Read before any tween changes the scale, so it stays the full-size target.
      _scale = DragContent.transform.localScale;


      GameObject obj2 = GOManager.GetChildByName(DragContent.gameObject, "StartButton");
      _startButton = AddButton(obj2.GetComponent<UIButton>(), ExitButtonClick);
      _startButton.SetLabel(Lang.Transl("New game").ToUpper());

      GameObject objLabel = GOManager.GetChildByName(DragContent.gameObject, "Bg");

      GameObject mainMenu = GOManager.GetChildByName(DragContent.gameObject, "MenuButton");
      _mainMenuButton = AddButton(mainMenu.GetComponent<UIButton>(), MainMenuClick);
      _mainMenuButton.SetLabel(Lang.Transl("Main menu").ToUpper());
      // Hidden until a win; TweenGameOverWindow turns it on for winGame.
      _mainMenuButton.SetActive(false);

      _labelFans = GOManager.GetChildByName(objLabel, "FansLabel").GetComponent<UILabel>();
      _titleLabel = GOManager.GetChildByName(DragContent.gameObject, "TitleLabel").GetComponent<UILabel>();
      _fansCnt = GOManager.GetChildByName(objLabel, "FansCnt").GetComponent<UILabel>();

      _labelMoney = GOManager.GetChildByName(objLabel, "MoneyLabel").GetComponent<UILabel>();
      _moneyCnt = GOManager.GetChildByName(objLabel, "MoneyCnt").GetComponent<UILabel>();

      _labelLikes = GOManager.GetChildByName(objLabel, "LikesLabel").GetComponent<UILabel>();
      _likesCnt = GOManager.GetChildByName(objLabel, "LikesCnt").GetComponent<UILabel>();

      _labelLevel = GOManager.GetChildByName(objLabel, "LevelLabel").GetComponent<UILabel>();
      _levelCnt = GOManager.GetChildByName(objLabel, "LevelCnt").GetComponent<UILabel>();

      _labelDays = GOManager.GetChildByName(objLabel, "DaysLabel").GetComponent<UILabel>();
      _daysCnt = GOManager.GetChildByName(objLabel, "DaysCnt").GetComponent<UILabel>();

      _labelHighestFund = GOManager.GetChildByName(objLabel, "HighestFundLabel").GetComponent<UILabel>();
      _highestFundCnt = GOManager.GetChildByName(objLabel, "HighestFundCnt").GetComponent<UILabel>();

      _labelHighestLikes = GOManager.GetChildByName(objLabel, "HighestLikesLabel").GetComponent<UILabel>();
      _highestLikesCnt = GOManager.GetChildByName(objLabel, "HighestLikesCnt").GetComponent<UILabel>();

      _labelFansRank = GOManager.GetChildByName(objLabel, "FansRankLabel").GetComponent<UILabel>();
      _fansRankCnt = GOManager.GetChildByName(objLabel, "FansRankCnt").GetComponent<UILabel>();

      _labelMoneyRank = GOManager.GetChildByName(objLabel, "MoneyRankLabel").GetComponent<UILabel>();
      _moneyRankCnt = GOManager.GetChildByName(objLabel, "MoneyRankCnt").GetComponent<UILabel>();

      _labelDaysRank = GOManager.GetChildByName(objLabel, "DaysRankLabel").GetComponent<UILabel>();
      _daysRankCnt = GOManager.GetChildByName(objLabel, "DaysRankCnt").GetComponent<UILabel>();

      _achived = GOManager.GetChildByName(objLabel, "Achived").GetComponent<UILabel>();
      _achivedtext = GOManager.GetChildByName(objLabel, "AchivedText").GetComponent<UILabel>();


      // Must be filled before GetData, because SetRankName indexes this list.
      _gameRankList = CopyList(PartyData.GetGameRanksList());

      SetLabel(_achived, "Overall Rank");

      // Created before FillLabel, which adds count labels to it through SetLabelText.
      _labelList = new List<UILabel>();
      GetData();
      FillLabel();
      return this;
    }

    /// <summary>
    /// Returns a new list holding the same GameRanks references, in the same order.
    /// </summary>
    public static List<GameRanks> CopyList(List<GameRanks> list)
    {
      List<GameRanks> copyList = new List<GameRanks>(list.Count);
      copyList.AddRange(list);
      return copyList;
    }

    /// <summary>
    /// Computes every figure shown in the window and picks the three rank names from the results.
    /// </summary>
    private void GetData()
    {
      _cash = 0;
      _fundParty = 0;
      _likesParty = 0;
      _likes = 0;
      // Days between the test data's date and the player's date. Only the magnitude of the day
      // count is used below.
      _daysCount = PlayerDataController.GetTestData().GetDateTime() - PlayerDataController.GetPlayerData().GetPLayerDateTime();
      List<WinScreenData> tempWinScreenData = new List<WinScreenData>(PlayerDataController.GetPlayerData().GetPrevParties());

      // Only profitable parties add to the money total. For example, net results 50, -20 and 30
      // give 80.
      foreach (WinScreenData winScreenData in tempWinScreenData)
      {
        int res = winScreenData.Profit - winScreenData.Spent;
        if (res > 0)
        {
          _cash += res;
        }
      }

      List<WinScreenData> tempWinScreenData2 = PlayerDataController.GetPlayerData().GetPrevParties();
      foreach (WinScreenData winScreenData in tempWinScreenData2)
      {
        // Both records start at 0, so a loss is never kept as the most profitable party.
        if (_fundParty < winScreenData.Profit - winScreenData.Spent)
        {
          _fundParty = winScreenData.Profit - winScreenData.Spent;
        }

        if (_likesParty < winScreenData.Likes)
        {
          _likesParty = winScreenData.Likes;
        }

        // Per-party sum of the positive new-people counts. _allFans keeps the highest of these
        // sums, not a total across parties.
        int allFansParty = 0;
        foreach (KeyValuePair<PeopleGradeE, int> kvp in winScreenData.AddPeoplesParty)
        {
          if (kvp.Value > 0)
          {
            allFansParty += kvp.Value;
          }
        }

        if (_allFans < allFansParty)
        { 
          _allFans = allFansParty;
        }

        _likes += winScreenData.Likes;
      }

      // Each figure is matched only against its own group of the rank table.
      SetRankName(_allFans, 0, _lengthGroup, 1);
      SetRankName(Math.Abs(_daysCount.Days), _lengthGroup, 2 * _lengthGroup, 2);
      SetRankName(_cash, 2 * _lengthGroup, 3 * _lengthGroup, 3);
    }

    private void SetLabel(UILabel label, string text)
    {
      label.text = Lang.Transl(text);
    }

    /// <summary>
    /// Picks the entry in [from, to) whose count is at or below value and whose next count is above it;
    /// the last entry matches any value at or above its count. Example with counts 0, 10, 50: a
    /// value of 20 gives the second entry. A value below the first count matches nothing and leaves
    /// the earlier rank name as it was.
    /// </summary>
    private void SetRankName(int value, int from, int to, int rankKind)
    {
      for (int i = from; i < to; i++)
      {
        // The single | evaluates both tests, but the index i + 1 is read only when i + 1 < to, so
        // the group's end is never passed. There is no break, so if several entries match, the
        // last one wins.
        if (((i + 1 < to) && (value >= _gameRankList[i].count) && (value < _gameRankList[i + 1].count)) | ((i == to - 1) && (value >= _gameRankList[i].count)))
        {
          if (rankKind == 1)
          {
            _fansRankName = _gameRankList[i].name;
          }
          if (rankKind == 2)
          {
            _daysRankName = _gameRankList[i].name;
          }
          if (rankKind == 3)
          {
            _moneyRankName = _gameRankList[i].name;
          }
        }
      }
    }

    private void FillLabel()
    {
      SetLabelText(_labelFans, _fansCnt, "Fans", _allFans.ToString());
      SetLabelText(_labelMoney, _moneyCnt, "Money", _cash.ToString());
      SetLabelText(_labelLikes, _likesCnt, "Likes", _likes.ToString());
      SetLabelText(_labelLevel, _levelCnt, "Level", PlayerDataController.GetPlayerData().GetLevel().ToString());
      SetLabelText(_labelDays, _daysCnt, "InGame Days", Math.Abs(_daysCount.Days).ToString());
      SetLabelText(_labelHighestFund, _highestFundCnt, "Most profitable party", _fundParty.ToString());
      SetLabelText(_labelHighestLikes, _highestLikesCnt, "Most liked party", _likesParty.ToString());
      SetLabelText(_labelFansRank, _fansRankCnt, "Fans Rank", _fansRankName);
      SetLabelText(_labelMoneyRank, _moneyRankCnt, "Money Rank", _moneyRankName);
      SetLabelText(_labelDaysRank, _daysRankCnt, "Days Rank", _daysRankName);
      // The three rank names are joined with spaces and then passed through Lang.Transl as a
      // single string.
      SetLabel(_achivedtext, _daysRankName + " " + _fansRankName + " " + _moneyRankName);

      // Only the fans row is tested for overlap, and the result moves every collected count label.
      SepPosLabel(_labelFans, _fansCnt);
    }

    /// <summary>
    /// Example: caption x -200 with widest caption 180 reaches -20, which is past the count x of
    /// -40. Every count label then moves 50 to the right. Each later fill that still finds an
    /// overlap moves them again.
    /// </summary>
    private void SepPosLabel(UILabel label, UILabel label2)
    {
      Vector3 pos = label.transform.localPosition;

      if ((int)pos.x + _maxWidth > (int)label2.transform.localPosition.x)
      {
        foreach (UILabel cnt in _labelList)
        {
          cnt.transform.localPosition += _offset;
        }
      }
      else 
      {
        return;
      }
    }

    public void TweenGameOverWindow(bool show, bool winGame = false)
    {
      GameObject obj = DragContent.gameObject;

      // A hide request is always handled, but a show request is ignored while a show tween is
      // running.
      if (show && _showed)
      {
        _showed = false;
        obj.transform.localScale = new Vector3(0, 0, 0);
        // Grows from zero to the stored scale over 0.35 seconds, linearly, and marks the window
        // free again when done.
        HOTween.To(obj.transform, 0.35f, new TweenParms().Prop("localScale", _scale).Ease(EaseType.Linear).OnComplete(() => {_showed = true;}));

        // The figures are recomputed here, so the window reflects the player data at the time it
        // is shown.
        GetData();
        FillLabel();
        if (winGame)
        {
          _mainMenuButton.SetActive(true);
        }
        // The same window serves both outcomes; only the background, the title and the main menu
        // button differ.
        _backGround.mainTexture = winGame ? _winTexture : _loseTexture;
        _titleLabel.text = winGame ? Lang.Transl("Win Game").ToUpper() : Lang.Transl("Game over").ToUpper();
        WindowsController.Instance.GameOverWindow.ShowInWindow();
        // Game time is paused while the window is up.
        CalendarDataController.ChangePlaySpeed(CalendarDataController.TimerStatusE.Paused);
      }
      else if (!show)
      {
        // The window is hidden only after the shrink tween finishes. The shadow fades out in
        // parallel over the same 0.35 seconds.
        HOTween.To(obj.transform, 0.35f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(() => {WindowsController.Instance.GameOverWindow.HideOutWindow();}));
        HOTween.To(_shadow, 0.35f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.Linear));
      }
    }

    /// <summary>
    /// Resets the current save slot through NewSlot, gives it the default label, and then goes to
    /// the main menu.
    /// </summary>
    public void ExitButtonClick()
    {
      int slotIndex = PlayerDataController.GetPlayerData().SlotId;

      WindowsController.Instance.SavegameSlotsMenu.NewSlot(slotIndex);
      GameOptionsController.Instance.SetSlotNameEmpty(slotIndex, PlayerDataController.GetPlayerData().GetDefaultSaveSlotLabel());

      WindowsController.LoadMainMenu();
    }

    /// <summary>
    /// Goes to the main menu without touching the save slot.
    /// </summary>
    public void MainMenuClick()
    {
      WindowsController.LoadMainMenu();
    }

    /// <summary>
    /// Adds the colon after the translated caption, keeps the widest caption for SepPosLabel, and
    /// stores the count label. A label already in _labelList is not added again, so a refill keeps
    /// one entry per label.
    /// </summary>
    private void SetLabelText(UILabel label1, UILabel label2, string text, string cnt)
    {
      label1.text = Lang.Transl(text) + ":";
      label2.text = cnt;
      // The caption is measured after its text is set, so its width is that of the translated text
      // with the colon.
      if (_maxWidth < label1.width)
      {
        _maxWidth = label1.width;
      }
      if (!_labelList.Contains(label2))
      {
        _labelList.Add(label2);
      }
    }

    /// <summary>
    /// Clears the collected labels, so a later SetLabelText starts a new list.
    /// </summary>
    public override void Destruct()
    {
      base.Destruct();
      _startButton.Destruct();
      _labelList.Clear();
    }
  }

  /// <summary>
  /// One rank threshold: name is shown once the figure reaches count.
  /// </summary>
  public class GameRanks
  {
    public int id;
    public string name;
    public int count;
  }
}
