/*
 * MonoBehaviour that GestureButton adds to its clip. It forwards the per-frame mouse-over message
 * to MouseOver while the button allows hover, is Active, and the menu input manager reports mouse
 * control. Mouse exit is not forwarded.
 */
using Assets.Scripts.Controllers.Game;
using UnityEngine;

using App.Core.ButtonsManager;

namespace Assets.Scripts.Core.ButtonsManager
{
    public class MouseOverHandler : MonoBehaviour
    {

        GestureButton button;

        public void Init(GestureButton button)
        {
            this.button = button;
        }

        public void OnMouseOver()
        {
            if ((button != null) && (button.GetMouseOver()) && (button.Active) && (MenuInputManager.Instance.mouseControl))
            {
                button.MouseOver();
            }
        }

        public void OnMouseExit()
        {
        }

        public void Destruct()
        {
            button = null;
        }
    }
}
