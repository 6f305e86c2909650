using System.Collections.Generic;
using App.Core.ButtonsManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.View.Menu;
using UnityEngine;

namespace App.View.Interface
{
    /// <summary>
    /// Base for the prefab menus: the prefab's Menu/Buttons/ButtonN objects, the GestureButtons the
    /// menu binds to them, the back and forward buttons the menu input uses, and the keyboard or
    /// pad selection that moves over the active buttons.
    /// </summary>
    public class MenuContext : VisualComponent
    {
        protected List<GameObject> _menuButtonsGO = new List<GameObject>();
        protected List<GestureButton> _menuButtons = new List<GestureButton>();
        protected List<SubmenuContext> _submenuList = new List<SubmenuContext>();
        protected GestureButton _backButton;
        protected GestureButton _forvardButton;
        protected GestureButton _forvardButton2;
        protected bool buttonsCreated;

        private int _selected = -1;

        /// <summary>
        /// Gaps in the Button0..Button9 numbering are skipped, so list indices follow found buttons.
        /// </summary>
        protected override void InitChilds()
        {
            GameObject buttons = _clip.GetChildByName("Menu").GetChildByName("Buttons");
            for (int i = 0; i < 10; i++)
            {
                GameObject buttonGO = buttons.GetChildByName("Button" + i);
                if (buttonGO != null)
                    _menuButtonsGO.Add(buttonGO);
            }
        }

        /// <summary>
        /// Builds the GestureButtons on _menuButtonsGO; each menu binds its own.
        /// </summary>
        protected virtual void CreateButtons()
        {
        }

        /// <summary>
        /// Hides the prefab buttons that no GestureButton was bound to (showAll shows every one) and
        /// clears the selection.
        /// </summary>
        public void UpdateMenu(bool showAll = false)
        {
            foreach (GameObject go in _menuButtonsGO)
            {
                if (showAll)
                    go.SetActive(true);
                else if (!_menuButtons.Exists(b => b.GetClipName() == go.name))
                    go.SetActive(false);
            }
            DeselectButtons();
        }

        public void SelectFirstActive()
        {
            DeselectButtons();
            for (int i = 0; i < _menuButtons.Count; i++)
            {
                if (IsSelectable(i))
                {
                    Select(i);
                    return;
                }
            }
        }

        public void DeselectButtons()
        {
            foreach (GestureButton button in _menuButtons)
            {
                if (button.Selected)
                    button.MouseOut();
            }
            _selected = -1;
        }

        public void SelectNextButton()
        {
            Step(1);
        }

        public void SelectPrevButton()
        {
            Step(-1);
        }

        /// <summary>
        /// The highlighted button, whether the keys or the mouse highlighted it; null when none is.
        /// </summary>
        public GestureButton GetSelectedButton()
        {
            return _menuButtons.Find(b => b.Selected);
        }

        public GestureButton GetBackButton()
        {
            return _backButton;
        }

        public GestureButton GetForwardButton()
        {
            return _forvardButton;
        }

        public GestureButton GetForwardButton2()
        {
            return _forvardButton2;
        }

        /// <summary>
        /// True when the first two buttons stand side by side rather than one above the other.
        /// </summary>
        public bool IsHorisontalMenu()
        {
            if (_menuButtonsGO.Count < 2)
                return false;
            Vector3 d = _menuButtonsGO[1].transform.position - _menuButtonsGO[0].transform.position;
            return Mathf.Abs(d.x) > Mathf.Abs(d.y);
        }

        /// <summary>
        /// Moves the selection to the next selectable button in the direction, wrapping round.
        /// </summary>
        private void Step(int direction)
        {
            int count = _menuButtons.Count;
            int start = _selected >= 0 ? _selected : (direction > 0 ? count - 1 : 0);
            for (int k = 1; k <= count; k++)
            {
                int i = ((start + direction * k) % count + count) % count;
                if (IsSelectable(i))
                {
                    DeselectButtons();
                    Select(i);
                    return;
                }
            }
        }

        private void Select(int index)
        {
            _selected = index;
            _menuButtons[index].MouseOver();
        }

        /// <summary>
        /// An active button whose object is shown.
        /// </summary>
        private bool IsSelectable(int index)
        {
            GestureButton button = _menuButtons[index];
            GameObject go = _menuButtonsGO.Find(g => g.name == button.GetClipName());
            return button.Active && button.CanBeActive && (go == null || go.activeSelf);
        }
    }
}
