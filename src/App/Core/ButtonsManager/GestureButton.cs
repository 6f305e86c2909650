/*
 * Wraps a button GameObject whose Bg child holds Over, Normal and Disable state clips, and drives
 * those clips from a TapGesture and from a MouseOverHandler component. The TapGesture is
 * registered in the shared Gestures list, and the MouseOverHandler is added to the clip. A tap
 * press shows Over and marks the button selected. A finished tap counts as a click only while Over
 * is still showing, then shows Normal and runs the click callback. A cancelled tap shows Normal
 * and runs the cancel callback. Hover goes through MouseOverHandler into MouseOver, which also
 * swaps the label to the active color pair, and MouseOut restores it. Destruct has to run to take
 * the gesture back out of the shared list.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.ButtonsManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Game;
using UnityEngine;

using App.Core.InputManager;
using App.View;

namespace App.Core.ButtonsManager
{
    public class GestureButton
    {
        /// <summary>
        /// Read by MouseOverHandler as well; change it through SetActivate so the Normal and
        /// Disable clips follow it.
        /// </summary>
        public bool Active;

        GameObject _clip;
        GameObject _bg;
        GameObject _overClip;
        GameObject _disableClip;
        GameObject _normalClip;
        GameObject _pict;

        Action _onClick;
        Action _onStart;
        Action _onCancel;

        TapGesture _gesture;

        TKText _label;
        TKText _labelShadow;

        /// <summary>
        /// Set true by a tap press or by hover, set false only by MouseOut; exposed through
        /// Selected.
        /// </summary>
        private bool selected;

        public tk2dSpriteAnimator buttonAnimation;

        /// <summary>
        /// Gates only MouseOver and MouseOut; the tap handlers ignore it.
        /// </summary>
        private bool canBeActive = true;

        /// <summary>
        /// Idle label and shadow colors, applied by SetLabelColors and restored by MouseOut.
        /// </summary>
        Color labelColor;

        Color labelShadowColor;

        /// <summary>
        /// Hover colors used by MouseOver; SetLabelColors resets them to the Gui defaults.
        /// </summary>
        Color activeLabelColor;

        Color activeLabelShadowColor;

        MouseOverHandler mouseOverHandler;

        /// <summary>
        /// When set, state changes stop clearing the Bg children first, so earlier state clips stay
        /// on beneath the new one, and MouseOut leaves Over showing.
        /// </summary>
        private bool alwaysShow = false;

        private bool visible = true;

        /// <summary>
        /// A null clip returns at once, with no callbacks stored, no children looked up and no
        /// gesture registered.
        /// </summary>
        public GestureButton(GameObject clip, Action onClick, Action onStart = null, Action onCancel = null)
        {
            if (clip == null)
                return;

            this._onClick = onClick;
            this._onCancel = onCancel;
            this._onStart = onStart;

            this._clip = clip;

            this._bg = GOManager.GetChildByName(_clip, "Bg");
            this._overClip = GOManager.GetChildByName(_bg, "Over");
            this._disableClip = GOManager.GetChildByName(_bg, "Disable");
            this._normalClip = GOManager.GetChildByName(_bg, "Normal");
            this._pict = GOManager.GetChildByName(_clip, "Pict");

            _gesture = new TapGesture();
            _gesture.Target = _clip;
            _gesture.OnStart = StartGesture;
            _gesture.OnFinish = ClickGesture;
            _gesture.OnCancel = CancelGesture;

            // The gesture stays in the shared list until Destruct removes it.
            Gestures.Add(_gesture);

            _label = new TKText(GOManager.GetChildByName(_clip, "Label"));

            _labelShadow = new TKText(GOManager.GetChildByName(_clip, "LabelShadow"));

            // The handler sits on the clip itself, so it receives that object's mouse messages.
            mouseOverHandler = _clip.AddComponent<MouseOverHandler>();
            mouseOverHandler.Init(this);

            GameObject tempSpriteObj = GOManager.GetChildByName(_clip, "UObjSign");
            if (tempSpriteObj != null)
            {
                buttonAnimation = tempSpriteObj.GetComponent<tk2dSpriteAnimator>();
            }

            // Active starts false, so this call passes SetActivate's change check and turns Normal
            // on and Disable off.
            this.SetActivate(true);
        }

        /// <summary>
        /// Tap press: clears the Bg state clips unless alwaysShow is set, shows Over and marks the
        /// button selected before the start callback runs.
        /// </summary>
        void StartGesture(GestureEvent evt)
        {
            if (Active)
            {
                if (!alwaysShow)
                {
                    GOManager.DeactivateAllChilds(_bg);
                }
                _overClip.SetActive(true);

                selected = true;

                if (_onStart != null)
                {
                    _onStart();
                }
            }
        }

        void ClickGesture(GestureEvent evt)
        {
            // The sound plays on every finished tap, even when the button is inactive or the click
            // is not counted.
            AudioController.Instance.PlayAudio("button");

            // The click counts only while Over is still shown; StartGesture turns it on, and
            // CancelGesture or MouseOut clear it unless alwaysShow is set.
            if (Active && _overClip != null && _overClip.active)
            {
                if (!alwaysShow)
                {
                    GOManager.DeactivateAllChilds(_bg);
                }

                if (_normalClip != null)
                {
                    _normalClip.SetActive(true);
                }

                if (_onClick != null)
                {
                    _onClick();
                }
            }
        }

        /// <summary>
        /// Click entry that skips the gesture checks: there is no Over requirement and no clearing
        /// of the Bg children, so Normal is switched on beside whatever else is showing.
        /// </summary>
        public void OnClick()
        {
            AudioController.Instance.PlayAudio("button");

            if (Active)
            {
                if (_normalClip != null)
                {
                    _normalClip.SetActive(true);
                }

                if (_onClick != null)
                {
                    _onClick();
                }
            }
        }

        /// <summary>
        /// Tap cancel: returns the face to Normal and runs the cancel callback, without the click
        /// callback.
        /// </summary>
        void CancelGesture(GestureEvent evt)
        {
            if (Active)
            {
                if (!alwaysShow)
                {
                    GOManager.DeactivateAllChilds(_bg);
                }

                if (_normalClip != null)
                {
                    _normalClip.SetActive(true);
                }

                if (_onCancel != null)
                {
                    _onCancel();
                }
            }
        }

        public void SetAlwaysShow()
        {
            alwaysShow = true;
        }

        public void SetLabel(string label)
        {
            _label.SetText(label);

            SetLabelShadow(label);
        }

        public void SetLabelShadow(string label)
        {
            _labelShadow.SetText(label);
        }

        /// <summary>
        /// An unchanged value does nothing. Otherwise it shows Normal when active and Disable when
        /// inactive, after clearing the Bg children unless alwaysShow is set.
        /// </summary>
        public void SetActivate(bool value)
        {
            if (value != Active)
            {
                Active = value;
                if (!alwaysShow)
                {
                    GOManager.DeactivateAllChilds(_bg);
                }
                if (_normalClip != null)
                {
                    _normalClip.SetActive(Active);
                }

                if (_disableClip != null)
                {
                    _disableClip.SetActive(!Active);
                }
            }
        }

        /// <summary>
        /// Toggles only the clip's GameObject; the Visible property is a separate flag that this
        /// does not update.
        /// </summary>
        public void SetVisible(bool value)
        {
            GOManager.SetActive(_clip, value);
        }

        /// <summary>
        /// Hover path reached from MouseOverHandler. Unlike StartGesture, it does not clear the
        /// other Bg clips and does not check Active itself, and it switches the labels to the
        /// active colors.
        /// </summary>
        public void MouseOver()
        {
            if (!CanBeActive)
                return;

            _overClip.SetActive(true);

            selected = true;

            SetLableColor(activeLabelColor);

            SetLableShadowColor(activeLabelShadowColor);

            if (_onStart != null)
            {
                _onStart();
            }
        }

        /// <summary>
        /// Reverses MouseOver: hides Over unless alwaysShow is set, clears selected and puts back
        /// the idle label colors.
        /// </summary>
        public void MouseOut()
        {
            if (!CanBeActive)
                return;

            if (!alwaysShow)
            {
                _overClip.SetActive(false);
            }

            selected = false;

            SetLableColor(labelColor);

            SetLableShadowColor(labelShadowColor);
        }

        void SetLableColor(Color color)
        {
            _label.SetColor(color);
        }

        void SetLableShadowColor(Color color)
        {
            _labelShadow.SetColor(color);
        }

        /// <summary>
        /// Applies the idle colors, then resets the hover colors to the Gui defaults, so call
        /// SetActiveLabelColors afterwards to override them.
        /// </summary>
        public void SetLabelColors(Color lColor, Color lShadowColor)
        {
            labelColor = lColor;
            _label.SetColor(labelColor);

            labelShadowColor = lShadowColor;
            _labelShadow.SetColor(labelShadowColor);

            SetActiveLabelColors(Gui.GuiTextOptionsActMain, Gui.GuiTextOptionsActShadow);
        }

        public void SetActiveLabelColors(Color lColor, Color lShadowColor)
        {
            activeLabelColor = lColor;
            activeLabelShadowColor = lShadowColor;
        }

        /// <summary>
        /// Removes the gesture from the shared list before destroying it, then drops the callbacks,
        /// clip references and label and detaches the hover handler; the button is unusable
        /// afterwards.
        /// </summary>
        public void Destruct()
        {
            Gestures.Remove(_gesture);
            if (_gesture != null)
            {
                _gesture.Destruct();
                _gesture = null;
            }

            _onClick = null;
            _onCancel = null;
            _onStart = null;

            _clip = null;
            _bg = null;
            _overClip = null;
            _disableClip = null;
            _normalClip = null;
            _label.Destruct();
            _label = null;

            mouseOverHandler.Destruct();
            mouseOverHandler = null;
        }

        public bool Selected
        {
            get
            {
                return selected;
            }
        }

        public bool CanBeActive
        {
            get
            {
                return canBeActive;
            }
            set
            {
                canBeActive = value;
            }
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        public string GetClipName()
        {
            return _clip.name;
        }

        /// <summary>
        /// Starts true; when false, MouseOverHandler ignores hover for this button.
        /// </summary>
        private bool mouseOver = true;

        public void SetMouseOver(bool val)
        {
            mouseOver = val;
        }

        public bool GetMouseOver()
        {
            return this.mouseOver;
        }

        public void EnablePict()
        {
            _pict.SetActive(true);
        }

        public void DisablePict()
        {
            _pict.SetActive(false);
        }

        /// <summary>
        /// Plays the animation only when the UObjSign child supplied an animator and that animator
        /// has a clip with this name; otherwise the call does nothing.
        /// </summary>
        public void SetAnimation(string animation)
        {
            if ((buttonAnimation != null) && (buttonAnimation.GetClipByName(animation) != null))
            {
                buttonAnimation.Play(animation);
            }
        }
    }
}
