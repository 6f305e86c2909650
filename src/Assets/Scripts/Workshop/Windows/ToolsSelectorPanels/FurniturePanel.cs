/*
 * Drives the furniture tab of the tool selector, where six named child buttons pick which item
 * groups fill the shared ToolSelectorWindow scroll grid. A click goes to ChangeBookmark, which
 * stores the category, disables its button, resets the window, gathers the matching groups, adds
 * them in the order they were gathered and applies them once. All combines four groups into one
 * list, and the other buttons each map to a single group. Hover hooks show and hide hints on five
 * of the buttons, but All has none. ShowPanel opens on Decor.
 */
using Assets.Scripts.Core.GameObjectManager;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Workshop.Windows.ToolsSelectorPanels
{
    /// <summary>
    /// Expects children named All, Backyard, Furniture, Decor, Equipment and Template under the
    /// clip, each with a UIButton.
    /// </summary>
    public class FurniturePanel : PanelBase
    {
        private ButtonBase _allButton;
        private ButtonBase _backyardButton;
        private ButtonBase _furnitureButton;
        private ButtonBase _decorButton;
        private ButtonBase _equipmentButton;
        private ButtonBase _templateButton;
        /// <summary>
        /// Colour for the label of the disabled button, the one that matches the current category.
        /// </summary>
        private Color _colorLabel = Color.white;

        public FurniturePanel( GameObject clip, WindowBase window )
            : base( clip, window )
        {
            // All is wired with a click handler only. Hovering it shows no hint, and a hint left
            // open is not hidden by it.
            _allButton = AddButton( GOManager.GetChildByName( Clip.gameObject, "All" ).GetComponent<UIButton>( ), AllButtonClick );
            _backyardButton = AddButton( GOManager.GetChildByName( Clip.gameObject, "Backyard" ).GetComponent<UIButton>( ), BackyardButtonClick );
            _backyardButton.SetHoverEnter( BackyardHoverEnter );
            _backyardButton.SetHoverExit( BackyardHoverExit );

            _furnitureButton = AddButton( GOManager.GetChildByName( Clip.gameObject, "Furniture" ).GetComponent<UIButton>( ), FurnitureButtonClick );
            _furnitureButton.SetHoverEnter( FurnitureHoverEnter );
            _furnitureButton.SetHoverExit( FurnitureHoverExit );

            _decorButton = AddButton( GOManager.GetChildByName( Clip.gameObject, "Decor" ).GetComponent<UIButton>( ), DecorButtonClick );
            _decorButton.SetHoverEnter( DecorHoverEnter );
            _decorButton.SetHoverExit( DecorHoverExit );

            _equipmentButton = AddButton( GOManager.GetChildByName( Clip.gameObject, "Equipment" ).GetComponent<UIButton>( ), EquipmentButtonClick );
            _equipmentButton.SetHoverEnter( EquipmentHoverEnter );
            _equipmentButton.SetHoverExit( EquipmentHoverExit );

            _templateButton = AddButton( GOManager.GetChildByName( Clip.gameObject, "Template" ).GetComponent<UIButton>( ), TemplateButtonClick );
            _templateButton.SetHoverEnter( TemplateHoverEnter );
            _templateButton.SetHoverExit( TemplateHoverExit );
        }

        /// <summary>
        /// Last category passed to ChangeBookmark, read by the branches below.
        /// </summary>
        CurrentbookmarksE _currentBookmark;
        /// <summary>
        /// Rebuilds the grid for one category. The window is reset before anything is added, and
        /// ApplyItems runs once after the last AddItemToScrollGrid.
        /// </summary>
        private void ChangeBookmark( CurrentbookmarksE bookmark )
        {
            _currentBookmark = bookmark;
            ApplyButtonsLock( bookmark );
            WindowsController.Instance.ToolSelectorWindow.ResetItems( );

            List<ScrollItemBase> items = new List<ScrollItemBase>( );

            // Each branch asks the tool selector window for one TypeGroupE, and All asks for each of
            // Backyard, Furniture, Decor and Equipment. Template adds no items.
            if ( _currentBookmark == CurrentbookmarksE.All )
            {
                // The four results are concatenated, and this panel applies no sorting. The grid
                // therefore shows every Backyard item, then Furniture, Decor and Equipment, each
                // in the order GetFilteredItems returned it.
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Backyard ) );
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Furniture ) );
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Decor ) );
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Equipment ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Backyard )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Backyard ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Furniture )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Furniture ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Decor )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Decor ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Equipment )
            {
                items.AddRange( WindowsController.Instance.ToolSelectorWindow.GetFilteredItems( WorkshopSelectorObject.TypeGroupE.Equipment ) );
            }
            else if ( _currentBookmark == CurrentbookmarksE.Template )
            {
            }

            // Items go into the grid in list order. For All that is group order first.
            items.ForEach( e =>
            {
                WindowsController.Instance.ToolSelectorWindow.AddItemToScrollGrid( e );
            } );

            WindowsController.Instance.ToolSelectorWindow.ApplyItems( );
        }

        /// <summary>
        /// Disables only the button that matches the bookmark and paints its label with
        /// _colorLabel. The others are re-enabled with their colour reset. For example, bookmark
        /// All disables _allButton and leaves the other five enabled.
        /// </summary>
        private void ApplyButtonsLock( CurrentbookmarksE bookmark )
        {
            // The flag is set and then read back, so each colour branch follows the same
            // comparison.
            _allButton.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.All;
            if ( !_allButton.GetButtonComp( ).isEnabled )
            {
                _allButton.SetLabelColor( _colorLabel );
            }
            else
            {
                _allButton.ResetLabelColor( );
            }

            _backyardButton.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Backyard;
            if ( !_backyardButton.GetButtonComp( ).isEnabled )
            {
                _backyardButton.SetLabelColor( _colorLabel );
            }
            else
            {
                _backyardButton.ResetLabelColor( );
            }

            _furnitureButton.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Furniture;
            if ( !_furnitureButton.GetButtonComp( ).isEnabled )
            {
                _furnitureButton.SetLabelColor( _colorLabel );
            }
            else
            {
                _furnitureButton.ResetLabelColor( );
            }

            _decorButton.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Decor;
            if ( !_decorButton.GetButtonComp( ).isEnabled )
            {
                _decorButton.SetLabelColor( _colorLabel );
            }
            else
            {
                _decorButton.ResetLabelColor( );
            }

            _equipmentButton.GetButtonComp( ).isEnabled = bookmark != CurrentbookmarksE.Equipment;
            if ( !_equipmentButton.GetButtonComp( ).isEnabled )
            {
                _equipmentButton.SetLabelColor( _colorLabel );
            }
            else
            {
                _equipmentButton.ResetLabelColor( );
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

        public override void ShowPanel( )
        {
            base.ShowPanel( );
            // Decor, not All, is the category forced on every show, so the grid starts with the
            // Decor group only.
            ChangeBookmark( CurrentbookmarksE.Decor );
        }

        /// <summary>
        /// Category keys for this panel. No has no button, so passing it would leave every button
        /// enabled.
        /// </summary>
        enum CurrentbookmarksE
        {
            No,
            All,
            Template,
            Backyard,
            Furniture,
            Decor,
            Equipment
        }

        /// <summary>
        /// Each click handler hands its fixed category to ChangeBookmark. The matching button is
        /// disabled while its category is current, so it cannot fire again until another category
        /// is picked.
        /// </summary>
        private void AllButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.All );
        }

        private void BackyardButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Backyard );
        }

        private void FurnitureButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Furniture );
        }

        private void DecorButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Decor );
        }

        private void EquipmentButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Equipment );
        }

        private void TemplateButtonClick( )
        {
            ChangeBookmark( CurrentbookmarksE.Template );
        }

        #region Furniture Hover events
        /// <summary>
        /// Each enter handler shows its own hint id, and every exit handler calls the same
        /// HideHint.
        /// </summary>
        private void FurnitureHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.Furniture_Furniture );
        }

        private void FurnitureHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void DecorHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.Furniture_Decor );
        }

        private void DecorHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void EquipmentHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.Furniture_Equipment );
        }

        private void EquipmentHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void BackyardHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.Furniture_Backyard );
        }

        private void BackyardHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }

        private void TemplateHoverEnter( )
        {
            WindowsController.Instance.HintWindow.ShowHint( HintWindow.HintMessageTidE.Furniture_Template );
        }

        private void TemplateHoverExit( )
        {
            WindowsController.Instance.HintWindow.HideHint( );
        }
        #endregion

        /// <summary>
        /// Only forwards to the base teardown.
        /// </summary>
        public override void Destruct( )
        {
            base.Destruct( );
        }
    }
}
