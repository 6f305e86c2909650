/*
 * Wraps one option row and looks up its optional children by name: MainButton, NextButton,
 * BackButton, Slider, ValueLabel and Toggle. Any child that is not found leaves its field null,
 * and each handler checks for the parts it uses. A click on the main button cycles whatever the
 * row has: it flips the toggle, advances the value index with wrap-around and steps the slider.
 * Next and Back step the value without wrapping. Panels register callbacks through OnValueUpdate,
 * OnToggleChange and OnChangeSlider to copy the row's value into their settings.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop.Windows;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Windows.OptionsWindow
{
    public class OptionsNode
    {
        public GameObject clip;
        ButtonBase _mainButton;
        ButtonBase _nextButton;
        ButtonBase _backButton;
        UILabel _valueLabel;
        UISlider _slider;
        UIToggle _toggle;

        Action _mainClick;
        Action _valueUpdate;
        Action _changeSlider;
        Action _changeToogle;

        /// <summary>
        /// The setter refreshes the label but does not invoke _valueUpdate, so assigning it from
        /// code does not trigger the panel's callback.
        /// </summary>
        public int currentValueIndex
        {
            get { return _currentValueIndex; }
            set
            {
                _currentValueIndex = value;
                UpdateValueLabel();
            }
        }
        int _currentValueIndex;
        Color colorHoverText = new Color32(255, 255, 255, 255);

        /// <summary>
        /// A private copy of the display values, filled by SetValueList; currentValueIndex indexes
        /// into it.
        /// </summary>
        List<string> _valuesList = new List<string>();

        /// <summary>
        /// mainClick may be null. The slider and toggle are subscribed through NGUI's onChange,
        /// which forwards to whatever callbacks are set later.
        /// </summary>
        public OptionsNode(GameObject clip, Action mainClick)
        {
            this.clip = clip;
            _mainClick = mainClick;

            GameObject mainButton = GOManager.GetChildByName(clip, "MainButton");
            if (mainButton != null)
            {
                _mainButton = new ButtonBase();
                _mainButton.Init(mainButton.GetComponent<UIButton>(), MainButtonClick, "button");
                _mainButton.SetHoverEnter(MainButtonHoverEnter);
                _mainButton.SetHoverExit(MainButtonHoverExit);
            }

            GameObject nextButton = GOManager.GetChildByName(clip, "NextButton");
            if (nextButton != null)
            {
                _nextButton = new ButtonBase();
                _nextButton.Init(nextButton.GetComponent<UIButton>(), NextButtonClick, "button");
            }

            GameObject backButton = GOManager.GetChildByName(clip, "BackButton");
            if (backButton != null)
            {
                _backButton = new ButtonBase();
                _backButton.Init(backButton.GetComponent<UIButton>(), BackButtonClick, "button");
            }

            GameObject slider = GOManager.GetChildByName(clip, "Slider");
            if (slider != null)
            {
                _slider = slider.GetComponent<UISlider>();
                if (_slider != null)
                {
                    EventDelegate.Add(_slider.onChange, ChangeSlider);
                }
            }

            GameObject valueLabel = GOManager.GetChildByName(clip, "ValueLabel");
            if (valueLabel != null)
            {
                _valueLabel = valueLabel.GetComponent<UILabel>();
            }

            GameObject toogle = GOManager.GetChildByName(clip, "Toggle");
            if (toogle != null)
            {
                _toggle = toogle.GetComponent<UIToggle>();
                if (_toggle != null)
                {
                    EventDelegate.Add(_toggle.onChange, OnToggle);
                }
            }
        }

        void ChangeSlider()
        {
            if (_changeSlider != null)
            {
                _changeSlider();
            }
        }

        /// <summary>
        /// SetSliderValue, GetSliderValue, GetToggleValue and SetToggleValue assume the matching
        /// child exists.
        /// </summary>
        public void SetSliderValue(float value)
        {
            _slider.value = value;
        }

        public void OnChangeSlider(Action act)
        {
            _changeSlider = act;
        }

        public float GetSliderValue()
        {
            return _slider.value;
        }

        /// <summary>
        /// Runs every applicable step in order: the main callback, a toggle flip, an index advance
        /// with wrap, _valueUpdate and a slider step. With 3 values, index 2 wraps to 0. With an
        /// empty list, 0 &lt; -1 fails, so the index is set to 0 and UpdateValueLabel leaves the
        /// label alone.
        /// </summary>
        void MainButtonClick()
        {
            if (_mainClick != null)
            {
                _mainClick();
            }

            if (_toggle != null)
            {
                _toggle.value = !_toggle.value;
            }

            if (currentValueIndex < _valuesList.Count - 1)
            {
                currentValueIndex++;
            }
            else
            {
                currentValueIndex = 0;
            }

            // This runs after the index changes, so the callback reads the new index.
            if (_valueUpdate != null)
            {
                _valueUpdate();
            }

            if (_slider != null)
            {
                // Steps by 1/numberOfSteps and wraps to 0 once the value reaches 1. With
                // numberOfSteps 4 it goes 0, 0.25, 0.5, 0.75, 1 and then back to 0.
                if (_slider.value < 1)
                {
                    _slider.value += 1f / _slider.numberOfSteps;
                }
                else
                {
                    _slider.value = 0;
                }
            }
        }

        void MainButtonHoverEnter()
        {
            _mainButton.SetLabelColor(Color.white);
        }

        /// <summary>
        /// This is public so that OptionsPanelBase.SetActive can reset the hover color on every
        /// node.
        /// </summary>
        public void MainButtonHoverExit()
        {
            _mainButton.ResetLabelColor();
        }

        public void SetLabelText(string text)
        {
            // Translates the key through Lang.Transl. It requires a MainButton child.
            _mainButton.SetLabel(Lang.Transl(text));
        }

        void OnToggle()
        {
            if (_changeToogle != null)
            {
                _changeToogle();
            }
        }

        public void OnToggleChange(Action act)
        {
            _changeToogle = act;
        }

        public bool GetToggleValue()
        {
            return _toggle.value;
        }

        public void SetToggleValue(bool value)
        {
            _toggle.value = value;
        }

        /// <summary>
        /// A slider takes priority over the value list. The index stops at 0 instead of wrapping,
        /// and _valueUpdate still fires when the index did not move.
        /// </summary>
        void BackButtonClick()
        {
            if (_slider != null)
            {
                _slider.value -= _slider.value > 0 ? 1f / _slider.numberOfSteps : 0;
            }
            else if (_valuesList != null && _valuesList.Count > 0)
            {
                if (currentValueIndex > 0)
                {
                    currentValueIndex--;
                }
                if (_valueUpdate != null)
                {
                    _valueUpdate();
                }
            }
        }

        /// <summary>
        /// Mirrors BackButtonClick but stops at the last index. The list branch also requires a
        /// ValueLabel.
        /// </summary>
        void NextButtonClick()
        {
            if (_slider != null)
            {
                _slider.value += _slider.value < 1 ? 1f / _slider.numberOfSteps : 0;
            }
            else if (_valueLabel != null && _valuesList.Count > 0)
            {
                if (currentValueIndex < _valuesList.Count - 1)
                {
                    currentValueIndex++;
                }
                if (_valueUpdate != null)
                {
                    _valueUpdate();
                }
            }
        }

        public void OnValueUpdate(Action update)
        {
            _valueUpdate = update;
        }

        void UpdateValueLabel()
        {
            if (_valueLabel != null && _valuesList.Count > 0)
            {
                _valueLabel.text = _valuesList[currentValueIndex];
            }
        }

        /// <summary>
        /// Copies the caller's entries, so later changes to that list are not seen. The current
        /// index is kept rather than reset.
        /// </summary>
        public void SetValueList(List<string> valueList)
        {
            _valuesList.Clear();
            _valuesList.AddRange(valueList);
            UpdateValueLabel();
        }

        public void SetActive(bool value)
        {
            clip.SetActive(value);
        }

        /// <summary>
        /// Releases only the three buttons. The GameObject itself is destroyed by the owning panel.
        /// </summary>
        public void Destruct()
        {
            if (_mainButton != null) _mainButton.Destruct();
            if (_nextButton != null) _nextButton.Destruct();
            if (_backButton != null) _backButton.Destruct();
        }
    }
}
