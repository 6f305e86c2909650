namespace Assets.Dialogue_System.TestDialogs
{
    /// <summary>
    /// Holder the dialogue sync controller keeps for localisation; it carries no data yet.
    /// </summary>
    public class DialogueLocalizationData
    {
    }
}
