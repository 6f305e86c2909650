/*
 * Runs a single party countdown using shared static state and fixed-step callbacks. SetNewTimer
 * resets that state and registers UpdateTick. UpdateTick shows a one-time hint at half time, sends
 * guests home at random near the end, and on expiry marks every remaining guest as leaving and
 * calls FinishTimer. FinishTimer swaps UpdateTick for EndParty, which waits eight more seconds
 * before completing the party; AbortTimer follows the same path but also sets the aborted flag.
 */
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop;
using UnityEngine;
using FrameManager = Assets.Scripts.Core.FrameManager;

namespace Assets.Scripts.Controllers.Game
{
    public class PartyTimerController
    {
        private const int TIME_BEFORE_END = 8;
        private const int CHANCE_TO_LEAVE_BEFORE_END = 2;

        /// <summary>
        /// The instance only exposes the finished and aborted flags; all timing state is static and
        /// shared.
        /// </summary>
        private static PartyTimerController _instance = new PartyTimerController();
        private static float _currentTime = 0.0f;
        private static float _timeMaxAmmount = 0.0f;
        private static float _timeOnePercent = 0.0f;
        private static float _endPartyTimer = 0.0f;
        private static float _timeToStartLeaving = 0.0f;
        private static bool _isTimerFinished = false;
        private static bool _isTimerAborted = false;
        /// <summary>
        /// SetNewTimer does not reset this, so the half-time hint fires once for as long as the
        /// static state lives.
        /// </summary>
        private static bool _tipIsShowed = false;

        public static PartyTimerController Instance
        {
            get { return _instance; }
        }

        public static void SetNewTimer(int ammount)
        {
            // Removing before adding keeps UpdateTick registered only once when a timer is
            // restarted.
            FrameManager.FrameCreator.RemoveFixed(UpdateTick);
            _currentTime = 0.0f;
            _timeMaxAmmount = ammount;
            // This is the fraction of the party per second: for 120 seconds it is 1/120, and at 30
            // seconds the HUD receives 30 * 1/120 * 100 = 25.
            _timeOnePercent = 1.0f / ammount;
            _endPartyTimer = 0f;
            // Early leaving covers the last sixth, e.g. from second 100 of 120; with an amount of
            // 0, the first tick already reaches the end.
            _timeToStartLeaving = ammount - (ammount / 6.0f);
            _isTimerFinished = false;
            _isTimerAborted = false;
            FrameManager.FrameCreator.AddFixed(UpdateTick, 0.0f, false);
        }

        public bool IsTimerFinished()
        {
            return _isTimerFinished;
        }

        public bool IsTimerAborted()
        {
            return _isTimerAborted;
        }

        private static void UpdateTick()
        {
            _currentTime += Time.deltaTime;

            if (_currentTime > _timeMaxAmmount / 2 && !_tipIsShowed)
            {
                _tipIsShowed = true;

                if (WindowsController.Instance.ToolWindow.HasUnusedPersons())
                {
                    TipController.ShowTip(TipController.TipMessageE.UsePersonal, true);
                }
            }

            // In the last sixth of the party, a small chance each tick that one guest starts leaving
            if(_currentTime < _timeMaxAmmount && _currentTime >= _timeToStartLeaving && Random.Range(0, 100) >= 100 - CHANCE_TO_LEAVE_BEFORE_END)
            {
                // Random.Range(0, 100) yields 0 to 99, so only 98 and 99 pass, a 2 percent chance
                // per tick; at most the first guest who is neither leaving nor the player is sent
                // off.
                var npcList = NpcController.GetNpcList();
                var leavingGuest = npcList.FirstOrDefault(e =>!e.StatusData.IsLeavingParty && !e.StatusData.IsPlayer);
                if (leavingGuest != null)
                {
                    StatusEffectController.AddUnique(leavingGuest, StatusEffectData.EffectTidE.FinishPartying);
                }
            }

            // If our party is finished
            // Finishing timer
            if (_currentTime >= _timeMaxAmmount)
            {
                // Unlike the early-leave branch, this loop has no player check.
                foreach (var npc in NpcController.GetNpcList())
                {
                    // if npc will leave/hidden we need to skip him
                    if (npc.StatusData.IsLeavingParty)
                    {
                        continue;
                    }
                    StatusEffectController.AddUnique(npc, StatusEffectData.EffectTidE.FinishPartying);
                }
                // If currentTime reached its maximum level
                FinishTimer();
            }
            else
            {
                if (WindowsController.Instance.GameHUDWindow != null)
                    WindowsController.Instance.TimerHUDWindow.UpdateTimer(_currentTime * _timeOnePercent * 100);
            }
        }

        /// <summary>
        /// _currentTime counts again from 0, because DeleteTimer in FinishTimer resets it; after 8
        /// seconds the party is completed and EndParty unregisters itself.
        /// </summary>
        private static void EndParty()
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= TIME_BEFORE_END)
            {
                GameController.Instance.CompleteParty();
                FrameManager.FrameCreator.RemoveFixed(EndParty);
            }
        }

        /// <summary>
        /// Calling this while EndParty runs restarts the 8-second wait.
        /// </summary>
        public static void ResetCurrentTime()
        {
            _currentTime = 0.0f;
        }

        public static void DeleteTimer()
        {
            _currentTime = 0.0f;
            FrameManager.FrameCreator.RemoveFixed(UpdateTick);
        }

        /// <summary>
        /// An abort still schedules EndParty through FinishTimer, so the party completes after the
        /// same wait; the second DeleteTimer only repeats the reset.
        /// </summary>
        public static void AbortTimer()
        {
            _isTimerAborted = true;
            FinishTimer();
            DeleteTimer();
        }

        public static void FinishTimer()
        {
            _isTimerFinished = true;
            // EndParty is added before DeleteTimer zeroes the time that EndParty counts with.
            FrameManager.FrameCreator.AddFixed(EndParty, 0, false);
            DeleteTimer();
        }
    }
}
