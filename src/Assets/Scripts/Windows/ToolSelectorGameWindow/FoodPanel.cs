/*
 * Shows food items in the tool selector's scroll grid whenever the panel opens or its Food button
 * is clicked. Both paths go through ChangeBookmark, which locks the button and resets the
 * selector. It then takes the food items from GetFilteredItems, sorts them by their party item's
 * priority and adds them one by one before ApplyItems. The click and hover handlers here are named
 * Equipment* but are wired to the Food button and switch to the Food bookmark.
 */
namespace Assets.Scripts.Windows.ToolSelectorGameWindow
{
    using System.Linq;
    using Core.GameObjectManager;
    using Workshop.Windows;
    using Assets.Scripts.Workshop;
    using UnityEngine;

    public class FoodPanel:PanelBase
    {
        enum CurrentbookmarksE
        {
            No,
            Food
        }
        
        ButtonBase _foodButton;

        private CurrentbookmarksE _currentBookmark;
        
        private Color _colorLabel = Color.white;
        
        public FoodPanel(GameObject clip, WindowBase window)
            : base(clip, window)
        {
            _foodButton = AddButton(GOManager.GetChildByName(Clip.gameObject, "Food").GetComponent<UIButton>(), EquipmentButtonClick);
            _foodButton.SetHoverEnter(EquipmentHoverEnter);
            _foodButton.SetHoverExit(EquipmentHoverExit);
        }
        
        private void ChangeBookmark(CurrentbookmarksE bookmark)
        {
            _currentBookmark = bookmark;
            ApplyButtonsLock(bookmark);

            WindowsController.Instance.ToolSelectorGameWindow.ResetItems();
            var stakedItems = new System.Collections.Generic.List<ScrollItemBase>();

            #region Food

            // Food items are gathered only for the Food bookmark; No resets the grid and applies
            // it with no items.
            if(_currentBookmark == CurrentbookmarksE.Food) stakedItems.AddRange(WindowsController.Instance.ToolSelectorGameWindow.GetFilteredItems(WorkshopSelectorObject.TypeGroupE.Food));

            #endregion

            //Sort items and put it to ToolSelectorGameWindow
            stakedItems = stakedItems.OrderBy(e => e.GetPartyItem().priority).ToList();
            // The sort is stable and ascending by priority; for example, priorities 4,1,4 are
            // added as 1,4,4, and the two 4s keep their filtered order.
            stakedItems.ForEach(e =>
            {
                WindowsController.Instance.ToolSelectorGameWindow.AddItemToScrollGrid(e);
            });

            WindowsController.Instance.ToolSelectorGameWindow.ApplyItems();
        }

        public override void ShowPanel()
        {
            base.ShowPanel();

            ChangeBookmark(CurrentbookmarksE.Food);
        }


        private void ApplyButtonsLock(CurrentbookmarksE bookmark)
        {
            // Selecting Food disables its button and paints the label white; any other bookmark
            // re-enables it and resets the label color.
            _foodButton.GetButtonComp().isEnabled = !(bookmark == CurrentbookmarksE.Food);
            if (!_foodButton.GetButtonComp().isEnabled) _foodButton.SetLabelColor(_colorLabel);
            else _foodButton.ResetLabelColor();
        }
        
        private void EquipmentButtonClick()
        {
            ChangeBookmark(CurrentbookmarksE.Food);
            Debug.Log("Food click");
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
