namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// The pause menu's entries, one button slot each in MenuManager.
    /// </summary>
    public enum Menu
    {
        Continue,
        Restart,
        SoundOff,
        Exit
    }
}
