/*
 * Lists equipment items in the tool selector's scroll grid. Showing the panel, or clicking its
 * Equipment button, runs ChangeBookmark. ChangeBookmark locks that button, empties the selector,
 * and collects the equipment items that GetFilteredItems returns. It sorts them by their party
 * item's priority, adds each to the grid and finishes with ApplyItems.
 */
namespace Assets.Scripts.Windows.ToolSelectorGameWindow
{
    using System.Linq;
    using Core.GameObjectManager;
    using Workshop.Windows;
    using Assets.Scripts.Workshop;
    using UnityEngine;

    public class EquipmentPanel:PanelBase
    {
        enum CurrentbookmarksE
        {
            No,
            Equipment
        }
        
        ButtonBase _equipmentButton;

        private CurrentbookmarksE _currentBookmark;
        
        private Color _colorLabel = Color.white;
        
        public EquipmentPanel(GameObject clip, WindowBase window)
            : base(clip, window)
        {
            _equipmentButton = AddButton(GOManager.GetChildByName(Clip.gameObject, "Equipment").GetComponent<UIButton>(), EquipmentButtonClick);
            _equipmentButton.SetHoverEnter(EquipmentHoverEnter);
            _equipmentButton.SetHoverExit(EquipmentHoverExit);
        }
        
        private void ChangeBookmark(CurrentbookmarksE bookmark)
        {
            _currentBookmark = bookmark;
            ApplyButtonsLock(bookmark);

            WindowsController.Instance.ToolSelectorGameWindow.ResetItems();
            var stakedItems = new System.Collections.Generic.List<ScrollItemBase>();

            #region Equipment

            // Items are added only for the Equipment bookmark; with No the selector is reset and
            // applied empty.
            if(_currentBookmark == CurrentbookmarksE.Equipment) stakedItems.AddRange(WindowsController.Instance.ToolSelectorGameWindow.GetFilteredItems(WorkshopSelectorObject.TypeGroupE.Equipment));

            #endregion

            //Sort items and put it to ToolSelectorGameWindow
            stakedItems = stakedItems.OrderBy(e => e.GetPartyItem().priority).ToList();
            // Items are added lowest priority first, and OrderBy keeps ties in their filtered
            // order; for example, priorities 5,2,2 become 2,2,5.
            stakedItems.ForEach(e =>
            {
                WindowsController.Instance.ToolSelectorGameWindow.AddItemToScrollGrid(e);
            });

            // ApplyItems runs after every item is added, and it also runs when the list is empty.
            WindowsController.Instance.ToolSelectorGameWindow.ApplyItems();
        }

        public override void ShowPanel()
        {
            base.ShowPanel();

            ChangeBookmark(CurrentbookmarksE.Equipment);
        }


        private void ApplyButtonsLock(CurrentbookmarksE bookmark)
        {
            // The button for the current bookmark is disabled and shown with a white label. For No
            // it is enabled again with its default label color.
            _equipmentButton.GetButtonComp().isEnabled = !(bookmark == CurrentbookmarksE.Equipment);
            if (!_equipmentButton.GetButtonComp().isEnabled) _equipmentButton.SetLabelColor(_colorLabel);
            else _equipmentButton.ResetLabelColor();
        }
        
        private void EquipmentButtonClick()
        {
            ChangeBookmark(CurrentbookmarksE.Equipment);
            Debug.Log("Equipment click");
        }
        
        private void EquipmentHoverEnter()
        {
        }

        private void EquipmentHoverExit()
        {
        }

        public override void Destruct()
        {
            base.Destruct();
        }
    }
}
