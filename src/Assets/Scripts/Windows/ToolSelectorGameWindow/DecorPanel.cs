/*
 * Fills the tool selector's scroll grid with decor items when the panel is shown or its Decor
 * button is clicked. ChangeBookmark records the bookmark, locks the button for it and clears the
 * selector's items. It then gathers the filtered decor items, orders them by their party item's
 * priority, adds them and calls ApplyItems. Because ShowPanel selects Decor, the panel always
 * opens with the Decor button disabled.
 */
namespace Assets.Scripts.Windows.ToolSelectorGameWindow
{
    using System.Linq;
    using Core.GameObjectManager;
    using Workshop.Windows;
    using Assets.Scripts.Workshop;
    using UnityEngine;

    public class DecorPanel:PanelBase
    {
        enum CurrentbookmarksE
        {
            No,
            Decor
        }
        
        ButtonBase _decorButton;

        private CurrentbookmarksE _currentBookmark;
        
        private Color _colorLabel = Color.white;
        
        public DecorPanel(GameObject clip, WindowBase window)
            : base(clip, window)
        {
            _decorButton = AddButton(GOManager.GetChildByName(Clip.gameObject, "Decor").GetComponent<UIButton>(), DecorButtonClick);
            _decorButton.SetHoverEnter(DecorHoverEnter);
            _decorButton.SetHoverExit(DecorHoverExit);
        }
        
        private void ChangeBookmark(CurrentbookmarksE bookmark)
        {
            _currentBookmark = bookmark;
            ApplyButtonsLock(bookmark);

            WindowsController.Instance.ToolSelectorGameWindow.ResetItems();
            var stakedItems = new System.Collections.Generic.List<ScrollItemBase>();

            #region Decor

            // Only the Decor bookmark adds items; No leaves the list empty, so the grid is cleared
            // and applied with nothing in it.
            if(_currentBookmark == CurrentbookmarksE.Decor) stakedItems.AddRange(WindowsController.Instance.ToolSelectorGameWindow.GetFilteredItems(WorkshopSelectorObject.TypeGroupE.Decor));

            #endregion

            //Sort items and put it to ToolSelectorGameWindow
            stakedItems = stakedItems.OrderBy(e => e.GetPartyItem().priority).ToList();
            // OrderBy is a stable ascending sort, so items with equal priority keep the order
            // GetFilteredItems returned; for example, priorities 3,1,3 are added as 1,3,3.
            stakedItems.ForEach(e =>
            {
                WindowsController.Instance.ToolSelectorGameWindow.AddItemToScrollGrid(e);
            });

            WindowsController.Instance.ToolSelectorGameWindow.ApplyItems();
        }

        public override void ShowPanel()
        {
            base.ShowPanel();

            ChangeBookmark(CurrentbookmarksE.Decor);
        }


        private void ApplyButtonsLock(CurrentbookmarksE bookmark)
        {
            // The active bookmark's button is disabled and its label turns white so it reads as
            // selected. Any other bookmark re-enables the button and restores its label color.
            _decorButton.GetButtonComp().isEnabled = !(bookmark == CurrentbookmarksE.Decor);
            if (!_decorButton.GetButtonComp().isEnabled) _decorButton.SetLabelColor(_colorLabel);
            else _decorButton.ResetLabelColor();
        }
        
        private void DecorButtonClick()
        {
            ChangeBookmark(CurrentbookmarksE.Decor);
            Debug.Log("Decor click");
        }
        
        private void DecorHoverEnter()
        {
        }

        private void DecorHoverExit()
        {
        }

        public override void Destruct()
        {
            base.Destruct();
        }
    }
}
