namespace Assets.Scripts.Controllers.Npc
{
    /// <summary>The game event a spawner belongs to; a spawner outside any event has None.</summary>
    public enum GameEventE
    {
        None
    }
}
