/*
 * Init must run first: it hooks the click, finds the optional parts and records their starting
 * colours, and each later setter quietly skips a part that was not found. Hover callbacks only
 * cost a component once one is set, since the listener is attached on demand. Destruct undoes both
 * hooks and drops the button reference.
 */
using System;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop.Windows
{
    /// <summary>
    /// Wraps an NGUI button of a window and replaces its click handler: a click runs the action and plays the sound; hover
    /// enter/exit run their callbacks; gives access to the button's label, icon, border and
    /// background sprite (children "Label", "Icon", "Border", "Shadow" of the button object).
    /// </summary>
    public class ButtonBase
    {
        private UIButton _button;
        private Action _action;
        private Action _hoverEnter;
        private Action _hoverExit;
        private string _sound;
        /// <summary>
        /// Kept so Destruct can remove exactly the delegate Init added.
        /// </summary>
        private EventDelegate _clickDelegate;
        /// <summary>
        /// Null until the first hover callback is set; at most one per ButtonBase.
        /// </summary>
        private HoverListener _hoverListener;

        private UILabel _label;
        private UISprite _icon;
        private UISprite _border;
        private UISprite _background;
        private GameObject _shadow;
        /// <summary>
        /// Colours read at Init, so the Reset methods restore the prefab's look; white when the
        /// button has no label or icon.
        /// </summary>
        private Color _labelColor = Color.white;
        private Color _iconColor = Color.white;

        /// <summary>
        /// Receives NGUI's OnHover message on the button object and hands it to its ButtonBase.
        /// </summary>
        public class HoverListener : MonoBehaviour
        {
            public ButtonBase Owner;

            /// <summary>
            /// NGUI sends true on enter and false on exit; the null check covers a message arriving
            /// before Owner is assigned.
            /// </summary>
            void OnHover(bool isOver)
            {
                if (Owner != null) Owner.OnHover(isOver);
            }
        }

        public void Init(UIButton button, Action act, string sound = "button")
        {
            _button = button;
            _action = act;
            _sound = sound;
            // With no button, action and sound are still stored but nothing is hooked and every
            // part stays null, so the setters do nothing.
            if (_button == null) return;

            // EventDelegate.Set clears the onClick list before adding, so handlers already on the
            // button are dropped.
            _clickDelegate = EventDelegate.Set(_button.onClick, OnClick);
            GameObject go = _button.gameObject;
            _label = FindPart<UILabel>(go, "Label");
            _icon = FindPart<UISprite>(go, "Icon");
            _border = FindPart<UISprite>(go, "Border");
            _shadow = go.GetChildByName("Shadow");
            // The background is the object the button tweens, its tween target if set, otherwise
            // the button itself; it is null when that object has no UISprite.
            GameObject target = _button.tweenTarget != null ? _button.tweenTarget : go;
            _background = target.GetComponent<UISprite>();
            if (_label != null) _labelColor = _label.color;
            if (_icon != null) _iconColor = _icon.color;
        }

        private static T FindPart<T>(GameObject go, string name) where T : Component
        {
            GameObject child = go.GetChildByName(name);
            return child != null ? child.GetComponent<T>() : null;
        }

        private void OnClick()
        {
            // An empty or null sound gives a silent click; the sound starts before the action
            // runs.
            if (!string.IsNullOrEmpty(_sound))
                AudioController.Instance.PlayAudio(_sound, false);
            if (_action != null)
                _action();
        }

        private void OnHover(bool isOver)
        {
            // One listener serves both callbacks; an unset one is skipped.
            Action act = isOver ? _hoverEnter : _hoverExit;
            if (act != null) act();
        }

        private void AddHoverListener()
        {
            // Setting both enter and exit, or one of them twice, still adds only one listener.
            if (_button == null || _hoverListener != null) return;
            _hoverListener = _button.gameObject.AddComponent<HoverListener>();
            _hoverListener.Owner = this;
        }

        public void SetAction(Action act)
        {
            _action = act;
        }

        public void SetHoverEnter(Action act)
        {
            _hoverEnter = act;
            AddHoverListener();
        }

        public void SetHoverExit(Action act)
        {
            _hoverExit = act;
            AddHoverListener();
        }

        public UIButton GetButtonComp()
        {
            return _button;
        }

        public UILabel GetLabel()
        {
            return _label;
        }

        public UISprite GetBorder()
        {
            return _border;
        }

        public UISprite GetBackgroundSprite()
        {
            return _background;
        }

        public void SetLabel(string text)
        {
            if (_label != null) _label.text = text;
        }

        public void SetLabelColor(Color color)
        {
            if (_label != null) _label.color = color;
        }

        public void ResetLabelColor()
        {
            if (_label != null) _label.color = _labelColor;
        }

        public void SetIconColor(Color color)
        {
            if (_icon != null) _icon.color = color;
        }

        public void ResetIconColor()
        {
            if (_icon != null) _icon.color = _iconColor;
        }

        /// <summary>
        /// Changes the button's normal sprite, so the background shows it.
        /// </summary>
        public void SetSprite(string spriteName)
        {
            // normalSprite is the sprite the button goes back to after hover or press; setting the
            // background too shows the change at once.
            if (_button != null) _button.normalSprite = spriteName;
            if (_background != null) _background.spriteName = spriteName;
        }

        public void ShowIcon(bool state)
        {
            if (_icon != null) _icon.gameObject.SetActive(state);
        }

        public void ShowBorder(bool state)
        {
            if (_border != null) _border.gameObject.SetActive(state);
        }

        public void SetActiveShadowEffect(bool state)
        {
            if (_shadow != null) _shadow.SetActive(state);
        }

        public void SetActive(bool state)
        {
            if (_button != null) _button.gameObject.SetActive(state);
        }

        /// <summary>
        /// Unhooks the click and hover handlers; the button object itself belongs to the window.
        /// </summary>
        public void Destruct()
        {
            if (_button != null && _clickDelegate != null)
                _button.onClick.Remove(_clickDelegate);
            // Destroying the component stops OnHover messages reaching this instance.
            if (_hoverListener != null)
                UnityEngine.Object.Destroy(_hoverListener);
            _clickDelegate = null;
            _hoverListener = null;
            _action = null;
            _hoverEnter = null;
            _hoverExit = null;
            // SetSprite, SetActive and GetButtonComp stop acting on the button after this, though
            // the label, icon, border and shadow references stay.
            _button = null;
        }
    }
}
