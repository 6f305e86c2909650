/*
 * Showing the panel fills the shared tool selector with the Items group and disables the Items
 * button so it reads as the current tab; hiding the panel enables the button again and restores
 * its label colour.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop.Windows.ToolsSelectorPanels
{
    /// <summary>
    /// Tab panel for the traps and other usable items: one "Items" button that fills the shared
    /// tool selector list with the Items group.
    /// </summary>
    public class TrapsPanel : PanelBase
    {
        private ButtonBase _items;
        private Color _colorLabel = Color.white;

        public TrapsPanel(GameObject clip, WindowBase window)
            : base(clip, window)
        {
            // The panel clip needs a child named Items holding a UIButton; clicking it reloads the
            // list.
            _items = AddButton(GOManager.GetChildByName(Clip.gameObject, "Items").GetComponent<UIButton>(), ShowItems);
        }

        public override void ShowPanel()
        {
            base.ShowPanel();
            ShowItems();
        }

        private void ShowItems()
        {
            _items.GetButtonComp().isEnabled = false;
            _items.SetLabelColor(_colorLabel);

            // The list is cleared, refilled with every Items-group entry, then applied, so a
            // repeated call rebuilds it instead of appending.
            WindowsController.Instance.ToolSelectorWindow.ResetItems();
            WindowsController.Instance.ToolSelectorWindow.GetFilteredItems(WorkshopSelectorObject.TypeGroupE.Items)
                .ForEach(e => WindowsController.Instance.ToolSelectorWindow.AddItemToScrollGrid(e));
            WindowsController.Instance.ToolSelectorWindow.ApplyItems();
        }

        public override void HidePanel()
        {
            base.HidePanel();
            _items.GetButtonComp().isEnabled = true;
            _items.ResetLabelColor();
        }
    }
}
