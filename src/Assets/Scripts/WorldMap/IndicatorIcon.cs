namespace Assets.Scripts.WorldMap
{
    /// <summary>
    /// A map marker placed over a world point like the party icons; it adds nothing to the base.
    /// </summary>
    public class IndicatorIcon : WorldIconBase
    {
    }
}
