namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// GameController keeps a field of this type and never sets or calls it.
    /// </summary>
    public class ComboTableController
    {
    }
}
