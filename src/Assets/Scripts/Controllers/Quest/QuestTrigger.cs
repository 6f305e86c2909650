/*
 * Holds one quest condition built from a QuestTriggers row, together with its running count. Apply
 * changes Current in one of three ways, then recomputes IsComplete through Check, which compares
 * Current with Value by the Operation string. Quest.Process calls Apply only on triggers that are
 * not complete yet, and that is what keeps a met trigger met.
 */
using System;

namespace Assets.Scripts.Controllers.Quest
{
    /// <summary>
    /// One condition of a quest, filled from a QuestTriggers row: the counted value of its type
    /// compared with the row's value by the row's operation. Once met it stays met.
    /// </summary>
    [Serializable]
    public class QuestTrigger
    {
        /// <summary>
        /// The row's type string must match a member name exactly, because the constructor parses
        /// it with Enum.Parse.
        /// </summary>
        public enum TriggerType
        {
            PartyCount, VisitorsCount, EnjoyedCount, DisapointedCount, PartyCost, ProfitablePartyCount, NotProlongParty,
            DaysCount, WeeklyIncome, NewFansCount, Rent, PriceAdmission, RoomId, ThemeId, RoomGrade, ElectricityCount,
            HypeCheck, HypeLessCheck, LikeCount, DisllikeCount, FightsCount, MissingFoodCount, CheckTable,
            RessuplyCount, RessuplyAlcoCount, LightActivateCount,
            CommonFans, BlueFans, YellowFans, RedFans, VelvetFans, OnlyCommonFans, OnlyCommonBlueFans,
            YellowRedVelvetFans, WithoutRedVelvetFans, WithoutGreenBlueYellowFans,
            NoSecurity, NoShow, PerformerCount, OnlySecurityBarmen, BarmenCount, BikerCount,
            LightCount, LaserCount, SmokeMachine, LightingProjectorCount, DecorCount, SunUmbrellaCount, CactusCount,
            AdvertisingPokeCount, DecorPricePiece, DecorPrice, SpiralFlameCount, PartyWithWall,
            TablesCount, BarbecueCount, SushiTable, AlcoBarCount, BungaloBarCount, FireBarCount, LiquidBarCount,
            RomanticTableCount, BeerCount, ExpensiveBarCount, BarPricePiece, MachinesForKids,
            SpeakerCount, HighTechSpeakerCount, ExpensiveSoundCount, BigSpeakerCount, CrazyBitCount,
            EquipmentCount, DjCount, PianoShow
        }

        public int Id;
        public TriggerType Type;
        public int Value;
        public string Operation;
        public bool IsMain;
        /// <summary>
        /// Starts at 0 and is saved with the quest. QuestContoller.GetTriggerCount looks for open
        /// triggers still at 0.
        /// </summary>
        public int Current;
        public bool IsComplete;

        public QuestTrigger(QuestTriggers row)
        {
            Id = row.id;
            // An unknown or wrongly cased type name throws here, so the quest is never built.
            Type = (TriggerType)Enum.Parse(typeof(TriggerType), row.type);
            Value = row.value;
            Operation = row.operation;
            IsMain = row.isMain;
        }

        /// <summary>
        /// isChange sets the count, isMax keeps the highest value seen, otherwise the value is
        /// added to the count.
        /// </summary>
        public void Apply(int value, bool isMax, bool isChange)
        {
            // isChange wins when both flags are set. With Current 3 and value 5: isChange gives 5,
            // isMax gives 5, and adding gives 8.
            if (isChange)
                Current = value;
            else if (isMax)
                Current = Math.Max(Current, value);
            else
                Current += value;
            // Recomputed on every call, so on its own a "less" trigger could go back to false as
            // its count grows.
            IsComplete = Check();
        }

        private bool Check()
        {
            // Any unrecognised operation means "at least". With Value 10 and Current 10 this is
            // met, while "more" is not.
            switch (Operation)
            {
                case "more": return Current > Value;
                case "less": return Current < Value;
                case "less_or_equal": return Current <= Value;
                case "equal": return Current == Value;
                default: return Current >= Value;
            }
        }
    }
}
