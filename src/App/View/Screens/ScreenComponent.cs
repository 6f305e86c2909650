namespace App.View.Screens
{
    /// <summary>
    /// A screen that Gui routes to: a visual component with a depth (the z it takes when Init is
    /// given none), the data it was shown with and the hooks the router calls.
    /// </summary>
    public class ScreenComponent : VisualComponent
    {
        /// <summary>
        /// Set by Gui when the screen was left with HideWithOutExit, so a return uses
        /// ShowWithOutExit.
        /// </summary>
        public bool OnlyHide;

        protected int _depth;
        protected object _data;

        public ScreenComponent(string pathPrefab, int depth) : base(pathPrefab)
        {
            _depth = depth;
        }

        public override void Init(int zIndex = 0)
        {
            base.Init(zIndex != 0 ? zIndex : _depth);
        }

        public void Show(object data)
        {
            _data = data;
            Show();
        }

        /// <summary>
        /// Called once the fade that showed this screen has ended.
        /// </summary>
        public virtual void OnCompleteShow()
        {
        }

        /// <summary>
        /// A screen whose prefab is not loaded yet has content to load before it can show.
        /// </summary>
        public virtual bool NeedLoadContent(object data = null)
        {
            return !IsInit();
        }

        public virtual bool IsCompleteLoadContent()
        {
            return IsInit();
        }
    }
}
