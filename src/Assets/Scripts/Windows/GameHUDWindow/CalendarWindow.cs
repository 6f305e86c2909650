/*
 * Draws a month view of the player's in-game date on a fixed grid of 42 day cells, and holds the
 * controls for play speed, month paging and jumping back to the player's month. Init builds the
 * buttons and cells, draws the player's current month, and registers the calendar tick and input
 * callbacks with FrameCreator. Destruct removes those same callbacks. Each redraw through
 * UpdateShow also runs day-change bookkeeping in AddDaysCount, such as refreshing day events,
 * counting days for quests and opening the tablet window. Clicks on day cells and month changes
 * share the _clickSelected and _showSelected state to decide which cell keeps its click highlight.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

namespace Assets.Scripts.Windows.GameHUDWindow
{
    public class CalendarWindow : WindowBase
    {
        private ButtonBase _nextButton;
        private ButtonBase _backButton;
        private ButtonBase _pauseButton;
        private ButtonBase _playButton;
        private ButtonBase _x2Button;
        private ButtonBase _x3Button;
        private ButtonBase _playerLocatorButton;
        /// <summary>
        /// Reassigned for every day cell in InitDays, so it ends up holding the ButtonBase of the
        /// last cell, Day41.
        /// </summary>
        private ButtonBase _dayButtons;

        private UISlider _sliderDay;
        private UIButton _currDay;

        private readonly List<UIButton> _dayButtonList = new List<UIButton>();

        /// <summary>
        /// Raised by CheckMonth when the shown month name differs from _currMonth, and consumed
        /// once by HideAllSelected to restore the clicked cell's highlight.
        /// </summary>
        private bool _showSelected;

        /// <summary>
        /// Day of the month last recorded by PlayerDataController, read again on each AddDaysCount
        /// call.
        /// </summary>
        private int _thisDay;

        /// <summary>
        /// Holds the first month name shown and is not changed later, so CheckMonth compares every
        /// later month against that first one.
        /// </summary>
        private string _currMonth = string.Empty;
        /// <summary>
        /// Month number currently on screen, kept between 1 and 12 by ModifyCurrentMonthSelected.
        /// </summary>
        private int _currentMonth = 1;

        /// <summary>
        /// The cell last clicked in the month that was on screen. Cells are reused across months,
        /// so this names a grid position rather than a date.
        /// </summary>
        private CalendarDay _clickSelected;

        /// <summary>
        /// All 42 grid cells in order Day0 to Day41, filled by InitDays and reused by every redraw.
        /// </summary>
        private readonly List<CalendarDay> _daysList = new List<CalendarDay>();

        /// <summary>
        /// Invariant-culture Gregorian calendar, used so weekday and month arithmetic does not
        /// depend on the UI language.
        /// </summary>
        private readonly Calendar _calendar = CultureInfo.InvariantCulture.Calendar;

        private UILabel _monthLabel;

        private GameObject DemoGO, CommandsGO;

        /// <summary>
        /// Maps each timer status to its speed button, so UpdateButtonsState can toggle exactly one
        /// of them.
        /// </summary>
        private Dictionary<CalendarDataController.TimerStatusE, UIButton> ButtonsDict = new Dictionary<CalendarDataController.TimerStatusE, UIButton>();

        public CalendarWindow()
        {

        }

        /// <summary>
        /// Instantiates the window prefab under the NGUI root, wires every control, and draws the
        /// player's month. InitDays has to run before UpdateShow, because UpdateShow only walks
        /// cells that are already in _daysList.
        /// </summary>
        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            UIPanel panel =
                NGUITools.AddChild(
                    WindowsController.NguiRoot.gameObject,
                    Resources.Load<GameObject>("Windows/GameHUDWindow/CalendarWindow")).GetComponent<UIPanel>();
            base.Init(panel, windowtid);

            // Dictionary.Add throws on a duplicate key, so the map is emptied before the four
            // status buttons are added again.
            ButtonsDict.Clear();

            GameObject monthGO = GOManager.GetChildByName(DragContent.cachedGameObject, "Month");
            GameObject daysGO = GOManager.GetChildByName(DragContent.cachedGameObject, "Days");

            CommandsGO = GOManager.GetChildByName(DragContent.cachedGameObject, "Commands");
            DemoGO = GOManager.GetChildByName(DragContent.gameObject, "Demo");
            DemoGO.SetActive(false);

            UIButton nextButton = GOManager.GetChildByName(monthGO, "NextButton").GetComponent<UIButton>();
            _nextButton = AddButton(nextButton, NextButtonAction, "button" );

            UIButton backButton = GOManager.GetChildByName(monthGO, "BackButton").GetComponent<UIButton>();
            _backButton = AddButton(backButton, BackButtonAction, "button" );

            UIButton pauseButton = GOManager.GetChildByName(CommandsGO, "PauseButton").GetComponent<UIButton>();
            _pauseButton = AddButton(pauseButton, PauseButtonAction, "button" );
            ButtonsDict.Add(CalendarDataController.TimerStatusE.Paused, pauseButton);

            UIButton playButton = GOManager.GetChildByName(CommandsGO, "PlayButton").GetComponent<UIButton>();
            _playButton = AddButton(playButton, PlayButtonAction, "button");
            ButtonsDict.Add(CalendarDataController.TimerStatusE.Playing, playButton);

            UIButton playerLoct = GOManager.GetChildByName(CommandsGO, "PlayerLocator").GetComponent<UIButton>();
            _playerLocatorButton = AddButton(playerLoct, PlayerLocatorButtonAction, "button");

            UIButton x2Button = GOManager.GetChildByName(CommandsGO, "X2Button").GetComponent<UIButton>();
            _x2Button = AddButton(x2Button, X2ButtonAction, "button");
            ButtonsDict.Add(CalendarDataController.TimerStatusE.Playingx2, x2Button);

            UIButton x3Button = GOManager.GetChildByName(CommandsGO, "X3Button").GetComponent<UIButton>();
            _x3Button = AddButton(x3Button, X3ButtonAction, "button");
            ButtonsDict.Add(CalendarDataController.TimerStatusE.Playingx3, x3Button);

            _sliderDay = GOManager.GetChildByName(CommandsGO, "ProgressBar").GetComponent<UISlider>();
            _sliderDay.value = 0;

            _monthLabel = GOManager.GetChildByName(monthGO, "MonthLabel").GetComponent<UILabel>();

            GameObject progress = GOManager.GetChildByName(DragContent.cachedGameObject, "MonthProgress");

            // Keys 1 to 12 map to the Month1 to Month12 sprites. Destruct clears this dictionary,
            // so a later Init can add the same keys again.
            for (int i = 1; i <= 12; i++)
            {
                _monthSliderDict.Add(i, GOManager.GetChildByName(progress, "Month" + i).GetComponent<UISprite>());

            }

          


            InitDays(daysGO);

            _currentMonth = PlayerDataController.GetPlayerData().GetPLayerDateTime().Month;
            UpdateShow(_currentMonth);
            SetPosition(new Vector3(950, 530, 0));
            ShowInWindow(null);

            UpdateDayProgressSlider();

            // Destruct removes these exact delegates, which stops the calendar from ticking once
            // the window is gone.
            FrameCreator.AddFixed(CalendarDataController.UpdateTick);
            FrameCreator.AddNormal(CalendarDataController.InputUpdate);
            ShowTop();
            return this;
        }

        /// <summary>
        /// Turning demo mode on also pauses time. The Demo object is shown or hidden to match the
        /// flag, and the commands panel gets the opposite state.
        /// </summary>
        public void DemoMode(bool enable)
        {

            if (enable)
            {
                PauseButtonAction();
            }
            if (DemoGO != null)
            {

                DemoGO.SetActive(enable);
                
            }
            if (CommandsGO.activeInHierarchy || !CommandsGO.activeSelf)
            {
                // The commands are only toggled after January, and only while the panel is shown
                // in the hierarchy or the commands object itself is hidden.
                if (PlayerDataController.GetPlayerData().GetPLayerDateTime().Month > 1)
                    CommandsGO.SetActive(!enable);
            }
        }

        /// <summary>
        /// Month number to its progress sprite, used by UpdateMonthSlider.
        /// </summary>
        private Dictionary<int, UISprite> _monthSliderDict = new Dictionary<int, UISprite>();

        /// <summary>
        /// Gives the player's current month the first color, and that takes priority. The selected
        /// month gets the second color and every other month the third. For example, with current 3
        /// and selected 3, month 3 gets the first color.
        /// </summary>
        private void UpdateMonthSlider(int selectedMonth, int currentMonth)
        {
            foreach (var data in _monthSliderDict)
            {
                if (currentMonth == data.Key)
                {
                    data.Value.color = new Color32(255, 255, 255, 255);
                    continue;
                }
                if (selectedMonth == data.Key)
                {
                    data.Value.color = new Color32(102, 172, 238, 255);
                    continue;
                }
                data.Value.color = new Color32(51, 88, 143, 255);
            }
        }

        /// <summary>
        /// Records on GameHUDWindow whether time is running. The pause action passes false and the
        /// three play speeds pass true.
        /// </summary>
        public void SetPlayButton(bool isPlay = true)
        {
            WindowsController.Instance.GameHUDWindow._isPlayButton = isPlay;
        }

        /// <summary>
        /// On the first day of a month past a fixed starting date, this pauses time and asks the
        /// tablet window to show its month summary.
        /// </summary>
        public void ShowTop()
        {
            DateTime Time = PlayerDataController.GetPlayerData().GetPLayerDateTime();
            if (Time.Day == 1 && Time.CompareTo(new DateTime(2017, 1, 1)) > 0)
            {
                PauseButtonAction();
                WindowsController.Instance.MobileTabletWindow.ShowMonthTop();
            }
        }

        /// <summary>
        /// Only stores the month number and does not redraw. A later UpdateShow() draws it.
        /// </summary>
        public void ChangeCurrentMonth(int month)
        {
            _currentMonth = month;
        }

        private void X3ButtonAction()
        {
            ButtonsActionCommon(CalendarDataController.TimerStatusE.Playingx3);
            SetPlayButton();
        }

        private void X2ButtonAction()
        {
            ButtonsActionCommon(CalendarDataController.TimerStatusE.Playingx2);
            SetPlayButton();
        }

        private void PlayerLocatorButtonAction()
        {
            ModifyCurrentMonthSelected(PlayerDataController.GetPlayerData().GetPLayerDateTime().Month);
        }

        private void PlayButtonAction()
        {
            ButtonsActionCommon(CalendarDataController.TimerStatusE.Playing);
            SetPlayButton();
        }

        private void PauseButtonAction()
        {
            ButtonsActionCommon(CalendarDataController.TimerStatusE.Paused);
            SetPlayButton(false);
        }

        /// <summary>
        /// Only changes the speed on CalendarDataController. Button highlighting is handled
        /// separately by UpdateButtonsState.
        /// </summary>
        private void ButtonsActionCommon(CalendarDataController.TimerStatusE id)
        {
            CalendarDataController.ChangePlaySpeed(id);
      

        }

        /// <summary>
        /// Switches on the toggle of the button for id and disables its collider so it can't be
        /// pressed again. Every other button is switched off, reset to Normal and made clickable.
        /// </summary>
        public void UpdateButtonsState(CalendarDataController.TimerStatusE id)
        {

            foreach (var data in ButtonsDict)
            {
                if (data.Value == null)
                    break;//во время запарки баг с кнопками
                if (data.Key != id)
                {
                    data.Value.GetComponent<UIToggle>().Set(false);
                    data.Value.SetState(UIButtonColor.State.Normal,false);
                    data.Value.gameObject.GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    data.Value.gameObject.GetComponent<BoxCollider>().enabled = false;
                    data.Value.GetComponent<UIToggle>().Set(true);
                }
            }  
           



        }


        private void BackButtonAction()
        {
            ModifyCurrentMonthSelected(_currentMonth - 1);
        }

        private void NextButtonAction()
        {
            ModifyCurrentMonthSelected(_currentMonth + 1);
        }

        /// <summary>
        /// Wraps the month around. For example, Back from 1 gives 0, which becomes 12, and Next
        /// from 12 gives 13, which becomes 1.
        /// </summary>
        private void ModifyCurrentMonthSelected(int month)
        {
            _currentMonth = month;
            if (_currentMonth < 1)
            {
                _currentMonth = 12;
            }
            else if (_currentMonth > 12)
            {
                _currentMonth = 1;
            }
            // UpdateShow runs first because its CheckMonth call may set _showSelected, and
            // HideAllSelected reads that flag straight after.
            UpdateShow(_currentMonth);
            HideAllSelected();
        }

        /// <summary>
        /// Builds one CalendarDay per child Day0 to Day41 and gives each a click handler. The grid
        /// has 6 rows of 7 columns.
        /// </summary>
        public void InitDays(GameObject container)
        {
            int counter = 0;
            for (int i = 0; i < 42; i++)
            {

                GameObject current = GOManager.GetChildByName(container, "Day" + i);
                CalendarDay day = new CalendarDay(current);
           
                // The counter cycles 0 to 6, so cell i gets weekday i mod 7, with 0 meaning
                // Sunday. For example, Day7 and Day14 are both Sunday.
                day.dayOfWeek = (DayOfWeek)counter;
                if (counter >= 6)
                {
                    counter = 0;
                }
                else
                {
                    counter++;
                }
   
                _daysList.Add(day);

                UIButton tmpBut = GOManager.GetChildByName(container, "Day" + i).GetComponent<UIButton>();
                _dayButtonList.Add(tmpBut);
                // A click clears the click highlights, shows or hides the holiday window for the
                // cell's event, stamps the cell with the month on screen, and then marks it
                // through SetClick.
                _dayButtons = AddButton(tmpBut, () => { HideAllSelected(); day.UpdateLabel(); day._monthClick = _currentMonth; SetClick(day); }, "button");
            }

            HideAllSelected();
        }

        /// <summary>
        /// Highlights the clicked cell and keeps it as _clickSelected. When the cell holds the
        /// player's own day in the player's month, the holiday window is opened again with null
        /// data after UpdateLabel has run.
        /// </summary>
        private void SetClick(CalendarDay day)
        {

            if (day._monthClick == _currentMonth)
            {
                day.ClickSelected(true);
                _clickSelected = day;
            }

            DateTime time = PlayerDataController.GetPlayerData().GetPLayerDateTime();


            if (time.Day == day.date.Day)
            {
                if (PlayerDataController.GetPlayerData().GetPLayerDateTime().Month == _currentMonth)
                {
                    WindowsController.Instance.HolidayWindow.ShowWithData(null);
                }
            }
        }

        /// <summary>
        /// Clears every click highlight. The previously clicked cell is highlighted again only
        /// after a month change has raised _showSelected and it belongs to the shown month, and the
        /// flag then resets.
        /// </summary>
        private void HideAllSelected()
        {
            _daysList.ForEach(e => e.ClickSelected(false));
            if (_clickSelected != null && _clickSelected._monthClick == _currentMonth && _showSelected)
            {
                _clickSelected.ClickSelected(true);
                _showSelected = false;
            }
        }

        private void HideAllDays()
        {
            _daysList.ForEach(delegate (CalendarDay e)
            {
                e.Show(false);
                e.Selected(false);
                e.EnabledAnim(false);
            }
                );
        }

        /// <summary>
        /// The slider shows how far the current in-game day has progressed, as reported by the
        /// player data.
        /// </summary>
        public void UpdateDayProgressSlider()
        {
            if (_sliderDay != null)
                _sliderDay.value = PlayerDataController.GetPlayerData().GetDayProgress();
        }

        public void UpdateShow()
        {
            UpdateDayProgressSlider();
            UpdateShow(_currentMonth);
        }

        /// <summary>
        /// Lays out the given month on the reused cells. It needs the player's year, since only the
        /// month is passed in.
        /// </summary>
        private void UpdateShow(int month)
        {

            HideAllDays();
            WindowsController.Instance.GameHUDWindow.UpdateData();
            
            DateTime monthDateTime;

            DateTime curTime = PlayerDataController.GetPlayerData().GetPLayerDateTime();

            // Walking starts on the 1st of the month and moves forward one day for each cell that
            // gets filled.
            monthDateTime = new DateTime(curTime.Year, month, 1);

            // The locator button is shown only while a month other than the player's is on screen.
            _playerLocatorButton.GetButtonComp().gameObject.SetActive(!(PlayerDataController.GetPlayerData().GetPLayerDateTime().Month == _currentMonth));

            // Runs on every redraw, including plain month paging, but it only counts a new day
            // when the day of the month has changed.
            AddDaysCount();
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.DaysCount);

            for (int i = 0; i < _daysList.Count; i++)
            {

                // A cell is filled when its weekday matches the next date to place and that date
                // is still inside the month. For example, if the 1st is a Wednesday, cells 0 to 2
                // stay hidden, cell 3 gets the 1st, and cell 4 gets the 2nd. After the last day
                // the month no longer matches, so the remaining cells stay hidden.
                if (_daysList[i].dayOfWeek == _calendar.GetDayOfWeek(monthDateTime) && _calendar.GetMonth(monthDateTime) == month)
                {
                    CalendarData tmpData = PartyData.GetCalendarData(monthDateTime.Day, monthDateTime.Month, monthDateTime.Year);

                    DayEventData data = PartyData.GetDayEventData(tmpData.day, tmpData.month);

                    if (data == null)
                    {
                        _daysList[i].SetColor(CalendarDay.ColorE.Blue);
                    }
                    else
                    {

                        _daysList[i].SetColor(CalendarDay.ColorE.Common);
                      
                    }

                    // DateTime equality compares ticks, so this marks the cell only when the
                    // player's time also falls exactly on midnight of that date.
                    if (monthDateTime == PlayerDataController.GetPlayerData().GetPLayerDateTime())
                    {
                        
                        _daysList[i].Selected(true);
                    }

                    _daysList[i].Show(true);
                    // Turns the animation on for days that have event data, which undoes the reset
                    // done earlier in HideAllDays.
                    _daysList[i].SetDayEventData(data);
                    _daysList[i].date = monthDateTime;

                    DateTime selectedDateTime = PlayerDataController.GetPlayerData().GetPLayerDateTime();

                    // Today's cell in the player's own month also animates while any current day
                    // events exist.
                    if (selectedDateTime.Day == monthDateTime.Day)
                    {
                        if (PlayerDataController.GetPlayerData().GetPLayerDateTime().Month == _currentMonth)
                        {

                            if (DayEventsController.Instance._currentDayEvent != null &&
                                DayEventsController.Instance._currentDayEvent.Count > 0)
                            {
                                _daysList[i].EnabledAnim(true);
                            }
                        }
                    }

                    monthDateTime = _calendar.AddDays(monthDateTime, 1);
                }
            }

            CultureInfo currentCulture = Localisator.GetCulture();

            // Month name in the localisation culture, lowercased, which also feeds CheckMonth's
            // comparison.
            string monthName = currentCulture.DateTimeFormat.GetMonthName(month).ToLower();
            SetMonthLabel(monthName);
            CheckMonth(monthName);

        }

        /// <summary>
        /// Detects a change of in-game day against the stored last day. On a change it refreshes
        /// day events, adds one to the days-before-quest count, and opens the tablet window if
        /// there are new or updated chats. It always stores the current day afterwards.
        /// </summary>
        private void AddDaysCount()
        {
            bool addTopCount = false;
            _thisDay = PlayerDataController.GetLastDay();
            // A stored value of 0 is replaced with today's day, so the first call counts no day
            // change.
            if (_thisDay == 0)
            {
                _thisDay = PlayerDataController.GetPlayerData().GetPLayerDateTime().Day;
            }
            if (_thisDay != PlayerDataController.GetPlayerData().GetPLayerDateTime().Day)
            {
                addTopCount = true;
                DayEventsController.RefreshDayEvents();
                PlayerDataController.AddDaysCountBeforeQuest(1);

                
            }
            PlayerDataController.ChangeLastDay(PlayerDataController.GetPlayerData().GetPLayerDateTime().Day);
            if (WindowsController.Instance.MobileTabletWindow != null)
            {
                WindowsController.Instance.MobileTabletWindow.TryAddChat();
            }
            if (WindowsController.Instance.GameHUDWindow != null)
                WindowsController.Instance.GameHUDWindow.UpdateChatState();

            if(addTopCount && WindowsController.Instance.MobileTabletWindow != null && PlayerDataController.GetPlayerData().GetNewChatCount() + PlayerDataController.GetPlayerData().GetUpdatedChatCount() > 0)
            {
                WindowsController.Instance.MobileTabletWindow.ShowInWindow();
            }
        }

        /// <summary>
        /// The first call stores the month name. Any later name that differs from it raises
        /// _showSelected.
        /// </summary>
        private void CheckMonth(string monthName)
        {
            if (_currMonth == string.Empty)
            {
                _currMonth = monthName;
            }
            else
            {
                if (_currMonth != monthName)
                {
                    _showSelected = true;
                }
            }
        }

        private void SetMonthLabel(string text)
        {
            _monthLabel.text = text;
        }

        /// <summary>
        /// Returns the first cell whose stored date equals dateTime exactly, or null when none
        /// matches.
        /// </summary>
        public CalendarDay GetCalendarDay(DateTime dateTime)
        {
            return _daysList.Find(day => day.date == dateTime);
        }

        /// <summary>
        /// Unregisters the frame callbacks added in Init, destroys every day cell's GameObject, and
        /// releases the buttons and references.
        /// </summary>
        public override void Destruct()
        {
            base.Destruct();
            FrameCreator.RemoveFixed(CalendarDataController.UpdateTick);
            FrameCreator.RemoveNormal(CalendarDataController.InputUpdate);
            ButtonsDict.Clear();

            _monthLabel = null;
            _clickSelected = null;
            _daysList.ForEach(e => e.Destruct());
            
            _dayButtonList.Clear();
            _daysList.Clear();
            
            _nextButton.Destruct();
             _playButton.Destruct();
            _pauseButton.Destruct();
            _playerLocatorButton.Destruct();
            _backButton.Destruct();
            _x2Button.Destruct();
            _x3Button.Destruct();
            _dayButtons.Destruct();
            _monthSliderDict.Clear();
            _sliderDay = null;
        }
    }
}
