namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// A MenuManager menu slot that knows whether it is the selected one.
    /// </summary>
    public class Button
    {
        private bool _isSelected;

        public void Select(bool value)
        {
            _isSelected = value;
        }

        public bool IsSelected()
        {
            return _isSelected;
        }
    }
}
