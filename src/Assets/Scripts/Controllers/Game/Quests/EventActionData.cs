namespace Assets.Scripts.Controllers.Game.Quests
{
    /// <summary>
    /// An event action a QuestData runs on start, complete or fail.
    /// </summary>
    public class EventActionData
    {
    }
}
