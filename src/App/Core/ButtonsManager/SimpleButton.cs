/*
 * Button that shows its state as frames of a sprite animator on the clip or on its Bg child: frame
 * 0 for normal, 1 for down and 2 for disabled, matching the TypeBg values. Outside input calls
 * DownListener, then ClickListener or UpListener. A click runs the response with the stored data
 * and then returns the face to normal. The visible and enabled flags gate every input call, and
 * SetFace skips a frame change when the face would not change.
 */
using System;

using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

using App.View;

namespace App.Core.ButtonsManager
{
    public class SimpleButton
    {
        enum TypeBg
        {
            Normal = 0,
            Down = 1,
            Disable = 2
        }

        GameObject _clip;
        Action<object> _response;
        object _data;

        GameObject _bg;
        tk2dSpriteAnimator _animateBg;

        bool _isVisible = true;
        bool _isEnable = true;
        /// <summary>
        /// Starts true, so a ClickListener with no DownListener before it still fires while the
        /// button is enabled and visible.
        /// </summary>
        bool _isDown = true;

        bool _isInit = false;
        /// <summary>
        /// Starts at Normal (zero), so the constructor's first SetFace(Normal) is skipped and the
        /// animator keeps whatever frame it already shows.
        /// </summary>
        private TypeBg _currentType;

        TKText _label;

        public SimpleButton(GameObject clip, Action<object> response, object data = null)
        {
            _clip = clip;
            _response = response;
            _data = data;

            InitObjects();

            _label = new TKText(GOManager.GetChildByName(_clip, "Label"));

            SetVisible(true);
        }

        /// <summary>
        /// Replaces the callback and data. A non-null callback also repeats the Bg and animator
        /// lookup, which brings them back after Destruct has cleared them.
        /// </summary>
        public void SetListener(Action<object> response, object data = null)
        {
            _response = response;
            _data = data;

            _isInit = _response != null;
            if (_isInit)
            {
                InitObjects();
            }
        }

        public bool Equals(GameObject other)
        {
            if (other == null)
                return false;

            return _clip == other;
        }

        public bool EqualsBg(GameObject other)
        {
            if (other == null)
                return false;

            return _bg == other;
        }

        /// <summary>
        /// SetEnable(true) runs while _bg is still set, so a visible, disabled button is put back
        /// on the normal face before its references are dropped.
        /// </summary>
        public void Destruct()
        {
            SetEnable(true);
            RemoveObjects();

            if (_label != null)
            {
                _label.Destruct();
                _label = null;
            }

            _clip = null;
            _response = null;
            _data = null;
        }

        public void ActiveCollider(bool active)
        {
            if (_bg != null
                && _bg.GetComponent<Collider>() != null)
                _bg.GetComponent<Collider>().enabled = active;
        }

        /// <summary>
        /// Ignored while hidden, so the flag keeps its old value, and SetVisible(true) later shows
        /// the face for that old value.
        /// </summary>
        public void SetEnable(bool value)
        {
            if (!_isVisible)
                return;

            _isEnable = value;
            SetFace(!_isEnable ? TypeBg.Disable : TypeBg.Normal);
        }

        public void SetVisible(bool value)
        {
            // The face is reset before hiding so the button does not reappear stuck on Down;
            // showing restores the face that matches the enabled state.
            if (!value)
            {
                SetFace(TypeBg.Normal);
            }

            GOManager.SetActive(_clip, value);
            _isVisible = value;

            if (value)
            {
                SetFace(!_isEnable ? TypeBg.Disable : TypeBg.Normal);
            }
        }

        public bool IsVisible()
        {
            return _isVisible;
        }

        public GameObject GetComponent()
        {
            return _clip;
        }

        public void SetLabel(string text, bool roundCoord = false)
        {
            _label.SetText(text, roundCoord);
        }

        /// <summary>
        /// An animator on the clip itself makes the clip the background. Otherwise the Bg child and
        /// its animator are used, and either of them may end up null.
        /// </summary>
        void InitObjects()
        {
            _animateBg = _clip.GetComponent<tk2dSpriteAnimator>();
            if (_animateBg != null)
            {
                _bg = _clip;
                return;
            }

            _bg = GOManager.GetChildByName(_clip, "Bg");
            if (_bg != null)
                _animateBg = _bg.GetComponent<tk2dSpriteAnimator>();
        }

        void RemoveObjects()
        {
            _bg = null;
            _animateBg = null;
        }

        void SetFace(TypeBg type)
        {
            if (type == _currentType)
                return;
            _currentType = type;

            if (_animateBg != null)
            {
                _animateBg.SetFrame((int)_currentType);
            }
        }

        /// <summary>
        /// Marks the press and shows the down frame; a disabled or hidden button ignores it.
        /// </summary>
        public void DownListener()
        {
            if (!_isEnable || !_isVisible)
                return;

            _isDown = true;
            SetFace(TypeBg.Down);
        }

        public void UpListener()
        {
            if (!_isDown || !_isEnable || !_isVisible)
                return;

            _isDown = false;
            SetFace(TypeBg.Normal);
        }

        /// <summary>
        /// The response runs before UpListener, so the callback still sees the button as down;
        /// UpListener then clears _isDown and shows the normal frame.
        /// </summary>
        public void ClickListener()
        {
            if (!_isDown || !_isEnable || !_isVisible)
                return;

            if (_response != null)
                _response(_data);

            UpListener();
        }
    }
}
