/*
 * Drives the construction tab of the tool selector, where five named child buttons switch between
 * item categories and each switch refills the shared ToolSelectorWindow scroll grid. Every
 * category change goes through ChangeBookmark, which records the category, disables only the
 * matching button through ApplyButtonsLock, then resets, refills and applies the window's items,
 * in that order. Hovering a button shows its hint in the HintWindow, and leaving it hides the
 * hint. ShowPanel opens on Walls, so the grid is rebuilt each time the panel is shown.
 */
using Assets.Scripts.Core.GameObjectManager;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Workshop.Windows.ToolsSelectorPanels
{
    /// <summary>
    /// Built around a clip GameObject whose children named Walls, Background, Structure, Floor and
    /// Template each carry a UIButton. The constructor looks them up by exactly those names.
    /// </summary>
    public class ConstructionPanel : PanelBase
    {
        private ButtonBase _wallsButton;
        private ButtonBase _backgroundButton;
        private ButtonBase _structureButton;
        private ButtonBase _floorButton;
        private ButtonBase _templateButton;
        /// <summary>
        /// Label colour given to the one disabled button, the current category. Enabled buttons get
        /// their own colour back through ResetLabelColor.
        /// </summary>
        private Color _colorLabel = Color.white;

        public ConstructionPanel( GameObject clip, WindowBase window )
            : base( clip, window )
        {
            // Each button is wired in three steps. AddButton attaches the click handler and
            // returns the wrapper, then the hover enter and exit hooks are set on that wrapper.
            _wallsButton = AddButton( GOManager.GetChildByName( Clip.gameObject, "Walls" ).GetComponent<UIButton>( ), WallsButtonClick );
            _wallsButton.SetHoverEnter( WallsHoverEnter );
            _wallsButton.SetHoverExit( WallsHoverExit );

            _backgroundButton = AddButton( GOManager.GetChildByName( Clip.gameObject, "Background" ).GetComponent<UIButton>( ), BackgroundButtonClick );
            _backgroundButton.SetHoverEnter( BackgroundHoverEnter );
            _backgroundButton.SetHoverExit( BackgroundHoverExit );

            _structureButton = AddButton( GOManager.GetChildByName( Clip.gameObject, "Structure" ).GetComponent<UIButton>( ), StructureButtonClick );
            _structureButton.SetHoverEnter( StructureHoverEnter );
            _structureButton.SetHoverExit( StructureHoverExit );

            _floorButton = AddButton( GOManager.GetChildByName( Clip.gameObject, "Floor" ).GetComponent<UIButton>( ), FloorButtonClick );
            _floorButton.SetHoverEnter( FloorHoverEnter );
            _floorButton.SetHoverExit( FloorHoverExit );

            _templateButton = AddButton( GOManager.GetChildByName( Clip.gameObject, "Template" ).GetComponent<UIButton>( ), TemplateButtonClick );
            _templateButton.SetHoverEnter( TemplateHoverEnter );
            _templateButton.SetHoverExit( TemplateHoverExit );
        }

        /// <summary>
        /// Category chosen last. ChangeBookmark writes it first, and its branches read it.
        /// </summary>
        CurrentbookmarksE _currentBookmark;
        /// <summary>
        /// Rebuilds the scroll grid for one category. For Walls, Background, Structure and Floor it
        /// asks the window for the matching TypeGroupE. Template matches no branch that adds items,
        /// so the grid is reset and applied empty.
        /// </summary>
        private void ChangeBookmark( CurrentbookmarksE bookmark )
        {
            _currentBookmark = bookmark;

            ApplyButtonsLock( bookmark );

            // The window is reset before any item is added. The AddItemToScrollGrid calls and the
            // single ApplyItems call below follow it in that order.
            WindowsController.Instance.ToolSelectorWindow.ResetItems( );

            List<ScrollItemBase> items = new List<ScrollItemBase>( );

            if ( _currentBookmark == CurrentbookmarksE.Walls )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Walls ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Background )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Background ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Structure )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Structure ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Floor )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Floor ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Template )
            {
            }

            // The two OrderBy passes are stable, so the list ends up ordered by name length, with
            // names of equal length kept alphabetical. For example, Wall10, Wall2 and Door sort by
            // name to Door, Wall10, Wall2, then by length to Door (4), Wall2 (5), Wall10 (6).
            items = items.OrderBy( e => e.GetName( ) ).ToList( ).OrderBy( e => e.GetName( ).Length ).ToList( );

            // Items go into the grid one at a time in sorted order. ApplyItems then runs once,
            // after the last item.
            items.ForEach( e =>
            {
                WindowsController.Instance.ToolSelectorWindow.AddItemToScrollGrid( e );
            } );

            WindowsController.Instance.ToolSelectorWindow.ApplyItems( );
        }

        public override void ShowPanel( )
        {
            base.ShowPanel( );
            // The base ShowPanel runs first. Walls is then forced as the opening category, which
            // replaces whatever the grid held before.
            ChangeBookmark( CurrentbookmarksE.Walls );
        }

        /// <summary>
        /// Category keys for this panel. Only Template, Walls, Floor, Structure and Background have
        /// a button and a click handler here.
        /// </summary>
        enum CurrentbookmarksE
        {
            No,
            All,
            Template,
            Walls,
            Floor,
            Structure,
            Background
        }

        /// <summary>
        /// Makes the current category's button the only disabled one and gives it _colorLabel,
        /// while every other button is enabled with its label colour reset. A value with no button,
        /// such as No, leaves all five buttons enabled.
        /// </summary>
        private void ApplyButtonsLock( CurrentbookmarksE bookmark )
        {
            _backgroundButton.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Background;
            // The flag is read back right after it is set, so the colour branch always agrees with
            // the comparison above.
            if ( !_backgroundButton.GetButtonComp( ).isEnabled )
            {
                _backgroundButton.SetLabelColor( _colorLabel );
            }
            else
            {
                _backgroundButton.ResetLabelColor( );
            }

            _wallsButton.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Walls;
            if ( !_wallsButton.GetButtonComp( ).isEnabled )
            {
                _wallsButton.SetLabelColor( _colorLabel );
            }
            else
            {
                _wallsButton.ResetLabelColor( );
            }

            _structureButton.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Structure;
            if ( !_structureButton.GetButtonComp( ).isEnabled )
            {
                _structureButton.SetLabelColor( _colorLabel );
            }
            else
            {
                _structureButton.ResetLabelColor( );
            }

            _floorButton.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Floor;
            if ( !_floorButton.GetButtonComp( ).isEnabled )
            {
                _floorButton.SetLabelColor( _colorLabel );
            }
            else
            {
                _floorButton.ResetLabelColor( );
            }

            _templateButton.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Template;
            if ( !_templateButton.GetButtonComp( ).isEnabled )
            {
                _templateButton.SetLabelColor( _colorLabel );
            }
            else
            {
                _templateButton.ResetLabelColor( );
            }
        }

        /// <summary>
        /// Each click handler passes its fixed category to ChangeBookmark. A click on the
        /// already-current button does not arrive, because that button is disabled.
        /// </summary>
        private void WallsButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Walls );
        }

        private void BackgroundButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Background );
        }

        private void StructureButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Structure );
        }

        private void FloorButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Floor );
        }

        private void TemplateButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Template );
        }

        #region Construction Hover events
        /// <summary>
        /// Each enter handler shows the hint for its own button. Every exit handler calls the same
        /// HideHint, whichever hint is showing.
        /// </summary>
        private void WallsHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.Construction_Walls );
        }

        private void WallsHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void FloorHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.Construction_Floor );
        }

        private void FloorHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void StructureHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.Construction_Structure );
        }

        private void StructureHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void BackgroundHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.Construction_Background );
        }

        private void BackgroundHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void TemplateHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.Construction_Template );
        }

        private void TemplateHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }
        #endregion

        /// <summary>
        /// Adds nothing to the base teardown. The button fields stay set.
        /// </summary>
        public override void Destruct( )
        {
            base.Destruct( );
        }
    }
}
