/*
 * Drives the in-game calendar clock. The space key toggles pause, and ChangePlaySpeed pushes a
 * speed to transport, the calendar window and the stored status. UpdateTick, meant to run each
 * frame, advances the player's day progress and rolls over to a new day once progress reaches 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.WorldMap;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;

namespace Assets.Scripts.Controllers.Game
{

    public class CalendarDataController
    {
        /// <summary>
        /// Скорость течения дня,когда активно сжатие дней
        /// </summary>
        private const float DAY_SPEED = 0.1f;
        /// <summary>
        /// In UpdateTick, Playing, Playingx2 and Playingx3 scale progress by 1, 5 and 10.
        /// </summary>
        public enum TimerStatusE
        {
            Paused,
            Playing,
            Playingx2,
            Playingx3,
        }
        private static readonly CalendarDataController _instance = new CalendarDataController();
        public static CalendarDataController Instance
        {
            get
            {
                return _instance;
            }
        }
        private TimerStatusE _currentTimerStatus;
        private bool _isInited;
        private List<DateTime> _holidayDayList = new List<DateTime>();
        /// <summary>
        /// Speed to resume after a space-key pause; it starts as Paused, the first enum value.
        /// </summary>
        private TimerStatusE _switchTimerStatus;
        private CalendarDay.ColorE _choosedColorDay = CalendarDay.ColorE.Common;

        /// <summary>
        /// Transport speed is set first, the window buttons only when the window exists, and the
        /// stored status last; UpdateTick and InputUpdate read that status.
        /// </summary>
        public static void ChangePlaySpeed(TimerStatusE speed)
        {
            TransportController.SetModificatorSpeed(speed);

            if (WindowsController.Instance.CalendarWindow != null)
                WindowsController.Instance.CalendarWindow.UpdateButtonsState(speed);

            Instance._currentTimerStatus = speed;
        }

        /// <summary>
        /// A press while running remembers the current speed and pauses. A press while paused
        /// restores the remembered speed, or Playing if none was remembered.
        /// </summary>
        public static void InputUpdate()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (Instance._currentTimerStatus != TimerStatusE.Paused)
                {
                    Instance._switchTimerStatus = _instance._currentTimerStatus;
                    ChangePlaySpeed(TimerStatusE.Paused);
                }
                else if (Instance._switchTimerStatus == TimerStatusE.Paused)
                {
                    ChangePlaySpeed(TimerStatusE.Playing);
                }
                else
                {
                    ChangePlaySpeed(_instance._switchTimerStatus);
                }
            }
        }

        /// <summary>
        /// Each call adds deltaTime * DAY_SPEED times the speed factor. At Playing that is 0.1 per
        /// second, so a day lasts about 10 seconds; it lasts 2 seconds at Playingx2 and 1 second at
        /// Playingx3.
        /// </summary>
        public static void UpdateTick()
        {
            if (Instance._currentTimerStatus == TimerStatusE.Paused)
                return;

            if (Instance._currentTimerStatus == TimerStatusE.Playing)
            {
                PlayerDataController.AddPlayerDayProgress(Time.deltaTime * DAY_SPEED);
            }
            else if (Instance._currentTimerStatus == TimerStatusE.Playingx2)
            {
                PlayerDataController.AddPlayerDayProgress((Time.deltaTime * DAY_SPEED) * 5);
            }
            else if (Instance._currentTimerStatus == TimerStatusE.Playingx3)
            {
                PlayerDataController.AddPlayerDayProgress((Time.deltaTime * DAY_SPEED) * 10);
            }

            WindowsController.Instance.CalendarWindow.UpdateDayProgressSlider();

            // When a day completes, this adds a day and refreshes the map icons and calendar. It
            // spawns an inflector if the day's data has a nonzero crowdSpawnTid, then advances the
            // existing inflectors and saves them.
            if (PlayerDataController.GetPlayerData().GetDayProgress() >= 1)
            {
                PlayerDataController.GetPlayerData().AddDaysPlayerData(1);
                WorldIconController.Instance.UpdateLockedLocation();
                WorldIconController.Instance.UpdateRoomVisualEnergy();
                WindowsController.Instance.CalendarWindow.ShowTop();
                WindowsController.Instance.CalendarWindow.UpdateShow();

                if (GetCurrentDayData().crowdSpawnTid != 0)
                {
                    MapInflectorController.CreateInflector(PartyData.GetInflectorData(GetCurrentDayData().crowdSpawnTid), true, false);
                }
                MapInflectorController.UpdateInflectorSteps();
                PlayerDataController.GetPlayerData().SaveInflectors();
            }
        }
        /// <summary>
        /// Returns the stored list itself, so changes by callers affect the holidays kept here.
        /// </summary>
        public static List<DateTime> GetHolidaysList()
        {
            return Instance._holidayDayList;
        }

        public static void SetChoosedDatColor(CalendarDay.ColorE dayType)
        {
            Instance._choosedColorDay = dayType;
        }
        public static CalendarDay.ColorE GetChoosedDayColor()
        {
            return _instance._choosedColorDay;
        }

        /// <summary>
        /// Looks up calendar data by the player's current day, month and year.
        /// </summary>
        public static CalendarData GetCurrentDayData()
        {
            DateTime playerDate = PlayerDataController.GetPlayerData().GetPLayerDateTime();
            return PartyData.GetCalendarData(playerDate.Day, playerDate.Month, playerDate.Year);
        }
    }
}
