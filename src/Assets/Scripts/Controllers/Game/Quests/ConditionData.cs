namespace Assets.Scripts.Controllers.Game.Quests
{
    /// <summary>
    /// A start, complete or fail condition of a QuestData, grouped there by its kind.
    /// </summary>
    public class ConditionData
    {
        public enum ConditionE
        {
        }
    }
}
