/*
 * Drives the people tab of the tool selector, where five named child buttons choose which single
 * TypeGroupE fills the shared ToolSelectorWindow scroll grid. Every choice goes through
 * ChangeBookmark, which stores the category, disables its button, resets the window, adds that
 * group's items in the order returned, with no sorting, and applies them once. Unlike the
 * construction tab, Template here maps to TypeGroupE.Template and so fills the grid. Hover hooks
 * show a hint per button and hide it on exit. ShowPanel opens on Nodes.
 */
using Assets.Scripts.Core.GameObjectManager;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Workshop.Windows.ToolsSelectorPanels
{
    /// <summary>
    /// Needs children named Animals, Special, Crowd, Nodes and Template under the clip, each
    /// carrying a UIButton.
    /// </summary>
    public class PeoplePanel : PanelBase
    {
        private ButtonBase _animals;
        private ButtonBase _special;
        private ButtonBase _crowd;
        private ButtonBase _nodes;
        private ButtonBase _template;
        /// <summary>
        /// Label colour for the disabled button, the one for the current category.
        /// </summary>
        private Color _colorLabel = Color.white;

        public PeoplePanel( GameObject clip, WindowBase window )
            : base( clip, window )
        {
            // Each button gets a click handler through AddButton, then hover enter and exit hooks
            // on the returned wrapper.
            _animals = AddButton( GOManager.GetChildByName( Clip.gameObject, "Animals" ).GetComponent<UIButton>( ), AnimalsButtonClick );
            _animals.SetHoverEnter( AnimalsHoverEnter );
            _animals.SetHoverExit( AnimalsHoverExit );

            _special = AddButton( GOManager.GetChildByName( Clip.gameObject, "Special" ).GetComponent<UIButton>( ), SpecialButtonClick );
            _special.SetHoverEnter( SpecialHoverEnter );
            _special.SetHoverExit( SpecialHoverExit );

            _crowd = AddButton( GOManager.GetChildByName( Clip.gameObject, "Crowd" ).GetComponent<UIButton>( ), CrowdButtonClick );
            _crowd.SetHoverEnter( CrowdHoverEnter );
            _crowd.SetHoverExit( CrowdHoverExit );

            _nodes = AddButton( GOManager.GetChildByName( Clip.gameObject, "Nodes" ).GetComponent<UIButton>( ), NodesButtonClick );
            _nodes.SetHoverEnter( NodesHoverEnter );
            _nodes.SetHoverExit( NodesHoverExit );

            _template = AddButton( GOManager.GetChildByName( Clip.gameObject, "Template" ).GetComponent<UIButton>( ), TemplateButtonClick );
            // The Template button's hover hooks are the Templete methods further down, which show
            // and hide the People_Template hint.
            _template.SetHoverEnter( TempleteHoverEnter );
            _template.SetHoverExit( TempleteHoverExit );
        }

        /// <summary>
        /// Category last chosen, written first in ChangeBookmark.
        /// </summary>
        CurrentbookmarksE _currentBookmark;
        private void ChangeBookmark( CurrentbookmarksE bookmark )
        {
            _currentBookmark = bookmark;

            // Passes the stored field rather than the parameter, but the two hold the same value
            // at this point.
            ApplyButtonsLock( _currentBookmark );

            WindowsController.Instance.ToolSelectorWindow.ResetItems( );

            List<ScrollItemBase> items = new List<ScrollItemBase>( );

            // Each branch asks for exactly one group with the same name as the category. No and
            // All match no branch, so they would yield an empty grid.
            if ( _currentBookmark == CurrentbookmarksE.Special )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Special ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Crowd )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Crowd ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Nodes )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Nodes ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Template )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Template ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Animals )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Animals ) );
            }

            // Added in the order GetFilteredItems returned, and applied once after the loop.
            items.ForEach( e =>
            {
                WindowsController.Instance.ToolSelectorWindow.AddItemToScrollGrid( e );
            } );

            WindowsController.Instance.ToolSelectorWindow.ApplyItems( );
        }

        enum CurrentbookmarksE
        {
            No,
            All,
            Template,
            Special,
            Crowd,
            Nodes,
            Animals
        }


        /// <summary>
        /// Only the current category's button ends up disabled and painted with _colorLabel. The
        /// rest are enabled with their label colour reset, and a value with no button, such as All,
        /// enables all five.
        /// </summary>
        private void ApplyButtonsLock( CurrentbookmarksE bookmark )
        {
            _special.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Special;

            if ( !_special.GetButtonComp( ).isEnabled )
            {
                _special.SetLabelColor( _colorLabel );
            }
            else
            {
                _special.ResetLabelColor( );
            }

            _crowd.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Crowd;

            if ( !_crowd.GetButtonComp( ).isEnabled )
            {
                _crowd.SetLabelColor( _colorLabel );
            }
            else
            {
                _crowd.ResetLabelColor( );
            }
            _nodes.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Nodes;
            if ( !_nodes.GetButtonComp( ).isEnabled )
            {
                _nodes.SetLabelColor( _colorLabel );
            }
            else
            {
                _nodes.ResetLabelColor( );
            }

            _template.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Template;

            if ( !_template.GetButtonComp( ).isEnabled )
            {
                _template.SetLabelColor( _colorLabel );
            }
            else
            {
                _template.ResetLabelColor( );
            }

            // Animals is handled last here but follows the same set-then-read-back pattern as the
            // others.
            _animals.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Animals;
            if( !_animals.GetButtonComp().isEnabled )
            {
                _animals.SetLabelColor( _colorLabel );
            }
            else
            {
                _animals.ResetLabelColor( );
            }
        }

        public override void ShowPanel( )
        {
            base.ShowPanel( );

            // Nodes is the category forced on every show, and it rebuilds the grid from scratch.
            ChangeBookmark( CurrentbookmarksE.Nodes );
        }

        /// <summary>
        /// Each click handler sends its fixed category to ChangeBookmark. A disabled, current
        /// button cannot send it again.
        /// </summary>
        private void SpecialButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Special );
        }

        private void CrowdButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Crowd );
        }

        private void AnimalsButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Animals );
        }

        private void NodesButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Nodes );
        }

        private void TemplateButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Template );
        }

        #region People Hover events
        /// <summary>
        /// Each enter handler shows its own hint id, and each exit handler hides the hint.
        /// </summary>
        private void SpecialHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.People_Specil );
        }

        private void SpecialHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void CrowdHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.People_Crowd );
        }

        private void CrowdHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void NodesHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.People_Nodes );
        }

        private void NodesHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void AnimalsHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.People_Animals );
        }

        private void AnimalsHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void TempleteHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.People_Template );
        }

        private void TempleteHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }
        #endregion

        /// <summary>
        /// Only the base teardown runs here.
        /// </summary>
        public override void Destruct( )
        {
            base.Destruct( );
        }
    }
}
