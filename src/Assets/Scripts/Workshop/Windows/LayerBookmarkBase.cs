/*
 * Bookmark panel for one editor layer, holding a Show and a Lock toggle button. Each click pushes
 * the toggle's current value to every existing workshop item on that layer. It then stores the
 * value in LayersController, so later IsItemVisible, IsItemLocked and ResetAllLayers calls use the
 * same state.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using UnityEngine;

namespace Assets.Scripts.Workshop.Windows
{
    public class LayerBookmarkBase : PanelBase
    {
        private ButtonBase                 _showLayerButton;
        private ButtonBase                 _lockLayerButton;

        private Windows.LayersController.LayerE _currLayer;

        private UIToggle                   _showLayerToggle;
        private UIToggle                   _lockLayerToggle;

        /// <summary>
        /// Expects child objects named Show and Lock that carry a UIButton, with a UIToggle on the
        /// same GameObject. The base constructor registers this panel with the given window.
        /// </summary>
        public LayerBookmarkBase(GameObject clip, WindowBase window, LayersController.LayerE layer) : base(clip, window)
        {
            _showLayerButton   = AddButton(GOManager.GetChildByName(clip, "Show").GetComponent<UIButton>(), ShowLayersAction);
            _lockLayerButton   = AddButton(GOManager.GetChildByName(clip, "Lock").GetComponent<UIButton>(), LockLayersAction);

            _showLayerToggle = _showLayerButton.GetButtonComp().gameObject.GetComponent<UIToggle>();
            _lockLayerToggle = _lockLayerButton.GetButtonComp().gameObject.GetComponent<UIToggle>();

            _currLayer       = layer;
        }
    
        private void ShowLayersAction()
        {
            LayersController.GetListbyType(_currLayer).ForEach(e=>e.SetVisible(_showLayerToggle.value));
            LayersController.SetLayerVisibility(_currLayer, _showLayerToggle.value);
        }

        private void LockLayersAction()
        {
            LayersController.GetListbyType(_currLayer).ForEach(e => e.SetLocked(_lockLayerToggle.value));
            LayersController.SetLayerLock(_currLayer, _lockLayerToggle.value);
        }
    }
}
