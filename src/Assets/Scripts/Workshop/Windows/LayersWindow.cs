/*
 * Builds the layers window by instantiating the LayersWindow prefab under the NGUI root. It wires
 * a collapse button that hides the window and creates one LayerBookmarkBase for each of the five
 * layers: Walls, Nodes, People, Furniture and Traps.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop.Windows
{
    public class LayersWindow : WindowBase
    {
        private ButtonBase _collapseButton;

        private LayerBookmarkBase _wallsPanel;
        private LayerBookmarkBase _nodesPanel;
        private LayerBookmarkBase _peoplePanel;
        private LayerBookmarkBase _furniturePanel;
        private LayerBookmarkBase _trapsPanel;

        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, (GameObject)Resources.Load("Workshop/LayersWindow")).GetComponent<UIPanel>();
            base.Init(panel, windowtid);

            // The prefab must contain MainButton and a ButtonsPanel with children named after each
            // layer. Each bookmark constructor registers itself with this window through
            // PanelBase.
            _collapseButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "MainButton").GetComponent<UIButton>(), CollapseAction);

            GameObject buttonsPanel = GOManager.GetChildByName(DragContent.gameObject, "ButtonsPanel");
            _wallsPanel= new LayerBookmarkBase(GOManager.GetChildByName(buttonsPanel.gameObject, "Walls"),this, LayersController.LayerE.Walls);
            _nodesPanel= new LayerBookmarkBase(GOManager.GetChildByName(buttonsPanel.gameObject, "Nodes"),this, LayersController.LayerE.Nodes);
            _peoplePanel= new LayerBookmarkBase(GOManager.GetChildByName(buttonsPanel.gameObject, "People"),this, LayersController.LayerE.People);
            _furniturePanel = new LayerBookmarkBase(GOManager.GetChildByName(buttonsPanel.gameObject, "Furniture"), this, LayersController.LayerE.Furniture);
            _trapsPanel= new LayerBookmarkBase(GOManager.GetChildByName(buttonsPanel.gameObject, "Traps"),this, LayersController.LayerE.Traps);

            SetPosition(new Vector3(-565f, -200f, -100f));
            return this;
        }

        /// <summary>
        /// Hides the window through WindowsController by its window id rather than by calling
        /// HideOutWindow directly.
        /// </summary>
        public void CollapseAction()
        {
            WindowsController.HideWindow(WindowsController.WindowTidE.LayersWindow);
        }
    }
}
