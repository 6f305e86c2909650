/*
 * Holds one NPC's tunable state: movement speeds, sprint and exhaustion charges, spotting radii,
 * chase bookkeeping and a grade. Speed getters take a base value, scale it by a fixed multiplier
 * when the NPC uses a character controller and the game is not won, then by an additive speed
 * modifier. A chase is armed with SetChaseTimer or SetChaseDistance, advanced by calling the
 * static ProcessChase repeatedly, and read back through ChaseFinished and ChaseCussessfull. The
 * static helpers reach this data through NpcBase.ParamsData, which gives them the protected
 * counters.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Npc
{
    public class NpcParamsData
    {
        public enum SpeedE
        {
            /// <summary>
            /// No starts at 1, so the default SpeedE value 0 names no member; GetSpeedByTid returns
            /// 0 for No and for any unnamed value.
            /// </summary>
            No = 1,
            Walk,
            Run,
            RunToPhone,
            Slow
        }


        public bool IsCharController;
        public int PriceToPay = 0;
        public int PricePayed = 0;

        private bool _affectedOnCounter = false;
        /// <summary>
        /// Kept within 0..100 by ChangeExhaustedCharge, like the sprint charge, which starts full.
        /// </summary>
        private float _exhaustedCharge = 0;

        /// <summary>
        /// Both modifiers are additive and start at 1; ResetEffects restores them.
        /// AddSpeedModifierVal(-0.25) turns a walk of 1.2 into 1.2 * 0.75 = 0.9.
        /// </summary>
        private float _speedModifier = 1.0f;
        private float _spotBodyKillerRadiusModifier = 1.0f;
        private float SpotBodiesRadius = 75;
        private float SpotKillerRadius = 75;
        private float _slowSpeed = 0.8f;
        private float _normalSpeed = 1.2f;
        private float _runSpeed = 1.6f;
        private float _runToPhoneSpeed = 2.5f;
        private float _sprintCharge = 100f;
        /// <summary>
        /// With a character controller the walk speed becomes 1.2 * 65 = 78 before the speed
        /// modifier applies.
        /// </summary>
        private float _charControllerMultiply = 65;
        /// <summary>
        /// Stored as a unit vector by SetLastForce; starts pointing along +x.
        /// </summary>
        private Vector2 _lastForceVec = new Vector2(1, 0);

        private SpeedE _currSpeedType = SpeedE.No;

        protected int ChaseTimerCounter = 0;
        protected int DanceWatchCount = 0;
        protected float DistanceToChaseTarget = 0f;
        protected int StopChaseDistance = 0;
        protected bool IsChaseFinished;
        protected bool IsChaseSuccessful;
        protected bool IsTimerChase;
        protected bool IsDistanceChase;
        private PeopleGradeE currentGrade = PeopleGradeE.Common;
        public int SearchUseObjectRadius = 15;

        /// <summary>
        /// A null NPC is ignored. The third call sets AggressiveToDance, and later calls set it
        /// again because the counter is never lowered here.
        /// </summary>
        public static void IncreaseDanceWatchCnt([CanBeNull] NpcBase npc)
        {
            if (npc == null)
            {
                return;
            }

            npc.ParamsData.DanceWatchCount++;
            if (npc.ParamsData.DanceWatchCount >= 3)
            {
                npc.StatusData.AggressiveToDance = true;
            }
        }

        public void SetAffectedOnCounter(bool state)
        {
            _affectedOnCounter = state;
        }

        public bool GetAffectedOnCounter()
        {
            return _affectedOnCounter;
        }

        public float GetSprintCharge()
        {
            return _sprintCharge;
        }

        public float GetExhaustedCharge()
        {
            return _exhaustedCharge;
        }

        /// <summary>
        /// Adds then clamps, so 90 plus 30 gives 100 and 10 minus 30 gives 0; the clamped value is
        /// returned.
        /// </summary>
        public float ChangeExhaustedCharge(float val)
        {
            _exhaustedCharge += val;
            _exhaustedCharge = Mathf.Clamp(_exhaustedCharge, 0, 100);
            return _exhaustedCharge;
        }

        public float ChangeSprintCharge(float val)
        {
            _sprintCharge += val;
            _sprintCharge = Mathf.Clamp(_sprintCharge, 0, 100);
            return _sprintCharge;
        }

        public int GetDanceWatchCnt()
        {
            return DanceWatchCount;
        }

        public Vector2 GetLastForce()
        {
            return _lastForceVec;
        }

        public void SetLastForce(Vector2 force)
        {
            // Only the direction is kept; a zero vector stays zero under Unity's normalized.
            _lastForceVec = force.normalized;
        }

        public void ResetEffects()
        {
            _speedModifier = 1.0f;
            _spotBodyKillerRadiusModifier = 1.0f;
        }

        /// <summary>
        /// A count of zero or less leaves the timer condition off, so only distance or a lost
        /// target can end the chase.
        /// </summary>
        public void SetChaseTimer(int cnt)
        {
            IsChaseFinished = false;
            IsTimerChase = cnt > 0;
            ChaseTimerCounter = cnt;
        }

        /// <summary>
        /// A distance of zero or less leaves the distance condition off.
        /// </summary>
        public void SetChaseDistance(int dist)
        {
            IsChaseFinished = false;
            IsChaseSuccessful = false;
            IsDistanceChase = dist > 0;
            StopChaseDistance = dist;
        }

        /// <summary>
        /// The checks below only ever set the finished and successful flags; only the two setters
        /// clear them. With SetChaseTimer(3), the third call lowers the counter to 0 and ends the
        /// chase; the counter then stays at 0.
        /// </summary>
        public static void ProcessChase(NpcBase npc)
        {
            if (npc.ParamsData.ChaseTimerCounter > 0)
            {
                npc.ParamsData.ChaseTimerCounter--;
            }

            if (npc.GetDynamicTarget() != null)
            {
                // The distance runs from the target's transform to the Clip transform, in the x
                // and y plane.
                npc.ParamsData.DistanceToChaseTarget = Vector2.Distance(npc.GetDynamicTarget().transform.position,
                    npc.GetNpcCompsData().Clip.transform.position);
            }
            else
            {
                npc.ParamsData.DistanceToChaseTarget = 0;
            }

            if (npc.ParamsData.IsTimerChase && npc.ParamsData.ChaseTimerCounter <= 0)
            {
                npc.ParamsData.IsChaseFinished = true;
            }

            // With StopChaseDistance 5, a distance of 4.2 ends the chase as a success.
            if (npc.ParamsData.IsDistanceChase &&
                npc.ParamsData.DistanceToChaseTarget <= npc.ParamsData.StopChaseDistance)
            {
                npc.ParamsData.IsChaseFinished = true;
                npc.ParamsData.IsChaseSuccessful = true;
            }

            if (npc.GetDynamicTarget() == null)
            {
                npc.ParamsData.IsChaseFinished = true;
            }

            // With neither timer nor distance armed, the first call ends the chase.
            if (!npc.ParamsData.IsDistanceChase && !npc.ParamsData.IsTimerChase)
            {
                npc.ParamsData.IsChaseFinished = true;
            }
        }

        public bool ChaseFinished()
        {
            return IsChaseFinished;
        }

        public bool ChaseCussessfull()
        {
            return IsChaseSuccessful;
        }

        public void AddSpeedModifierVal(float value)
        {
            _speedModifier += value;
        }

        public void AddBodyKillerRadiusVal(float value)
        {
            _spotBodyKillerRadiusModifier += value;
        }

        /// <summary>
        /// The multiplier applies only while both conditions hold, so speeds drop back to base
        /// values once IsWinGame becomes true.
        /// </summary>
        private float ConvertToCharController(float value)
        {
            if (IsCharController && !GameController.Instance.IsWinGame)
            {
                return value * _charControllerMultiply;
            }

            return value;
        }

        public float GetNormalSpeed()
        {
            return ConvertToCharController(_normalSpeed) * _speedModifier;
        }

        public float GetSlowSpeed()
        {
            return ConvertToCharController(_slowSpeed) * _speedModifier;
        }

        public float GetRunSpeed()
        {
            return ConvertToCharController(_runSpeed) * _speedModifier;
        }

        public float GetRunToPhoneSpeed()
        {
            return ConvertToCharController(_runToPhoneSpeed) * _speedModifier;
        }

        public float SetNormalSpeed(float value)
        {
            return _normalSpeed = value;
        }

        public float SetRunSpeed(float value)
        {
            return _runSpeed = value;
        }

        public float SetRunToPhoneSpeed(float value)
        {
            return _runToPhoneSpeed = value;
        }

        public float GetSpeedByTid(SpeedE speedType)
        {
            if (speedType == SpeedE.Run)
            {
                return GetRunSpeed();
            }

            if (speedType == SpeedE.RunToPhone)
            {
                return GetRunToPhoneSpeed();
            }

            if (speedType == SpeedE.Walk)
            {
                return GetNormalSpeed();
            }

            if (speedType == SpeedE.Slow)
            {
                return GetSlowSpeed();
            }

            return 0;
        }

        /// <summary>
        /// Writes base values, so later reads still pass through the multiplier and modifier; Slow
        /// and No are ignored.
        /// </summary>
        public void SetSpeedTid(float speed, SpeedE speedType)
        {
            if (speedType == SpeedE.Run)
            {
                SetRunSpeed(speed);
            }
            else if (speedType == SpeedE.RunToPhone)
            {
                SetRunToPhoneSpeed(speed);
            }
            else if (speedType == SpeedE.Walk)
            {
                SetNormalSpeed(speed);
            }
        }

        public SpeedE GetCurrSpeedType()
        {
            return _currSpeedType;
        }

        /// <summary>
        /// Both radii share one modifier: after AddBodyKillerRadiusVal(0.2) each becomes 75 * 1.2 =
        /// 90.
        /// </summary>
        public float GetSpotBodiesRadius()
        {
            return (SpotBodiesRadius * _spotBodyKillerRadiusModifier);
        }

        public float GetSpotKillerRadius()
        {
            return (SpotKillerRadius * _spotBodyKillerRadiusModifier);
        }

        public void AddBlindEffect()
        {
        }

        /// <summary>
        /// Starts as Common.
        /// </summary>
        public PeopleGradeE CurrentGrade
        {
            get { return currentGrade; }
            set { currentGrade = value; }
        }
    }
}
