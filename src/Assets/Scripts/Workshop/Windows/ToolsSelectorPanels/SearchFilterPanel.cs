/*
 * Turns a UIInput on the clip into a live search box. Each text change pushes the current value to
 * whichever of the two tool selector windows exists, then runs one optional callback.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop.Windows.ToolsSelectorPanels
{
    public class SearchFilterPanel : PanelBase
    {
        UIInput _inputLabel;
        WindowBase _window;

        public SearchFilterPanel( GameObject clip, WindowBase window )
            : base( clip, window )
        {
            _inputLabel = Clip.GetComponent<UIInput>( );
            // Registers the handler once, at construction.
            EventDelegate.Add( _inputLabel.onChange, new EventDelegate.Callback( OnchangeText ) );
        }

        public void ClearFilter( )
        {
            // Empties the text, which later changes filter from.
            _inputLabel.value = string.Empty;
        }

        System.Action _onChangeAction;

        private void OnchangeText( )
        {
            ToolSelectorWindow window = WindowsController.Instance.ToolSelectorWindow;

            if ( window != null )
            {
                window.ApplyFilter( _inputLabel.value );
            }

            ToolSelectorGameWindow window2 = WindowsController.Instance.ToolSelectorGameWindow;

            if ( window2 != null )
            {
                window2.ApplyFilter( _inputLabel.value );
            }

            if ( _onChangeAction != null )
            {
                _onChangeAction( );
            }
        }

        public bool IsFocus
        {
            get
            {
                return _inputLabel.isSelected;
            }
        }

        /// <summary>
        /// Replaces any earlier callback rather than adding to it.
        /// </summary>
        public void OnChangeText( System.Action action )
        {
            _onChangeAction = action;
        }

        public override void Destruct( )
        {
            base.Destruct( );
            // After this call, ClearFilter and IsFocus have no input to use.
            _inputLabel = null;
        }
    }
}
