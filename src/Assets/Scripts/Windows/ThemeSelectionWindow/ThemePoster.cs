/*
 * Drives one theme poster in the theme selection window: it looks up the theme's data, places a
 * "new content" label, and, unless the poster is button-controlled, finds its locker icon, takes a
 * colour from the theme's day type and sets its face sprite. Clicks and hover go to the shared
 * ThemeSelectionWindow through WindowsController.Instance, which toggles selection, picks a tip
 * and reports hover hits to the window's chooser. Button-controlled posters skip every
 * window-facing step and leave _lockerIcon null.
 */
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Workshop;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    public class ThemePoster : PosterBase
    {
        private ThemeSelectionWindow.ThemeTypeE _themeType;
        private ThemeData _themeData;
        private NewContentLabel _newContentLabel;
        /// <summary>
        /// When true, the poster runs only the base click and hover handling plus shadow hiding,
        /// with no locker icon, colour, sprite or window calls.
        /// </summary>
        private bool _isButtonControll = false;
        /// <summary>
        /// Assigned only for posters that are not button-controlled, which is why SetUnavailable
        /// checks the flag before using it.
        /// </summary>
        private UISprite _lockerIcon;
        
        public ThemePoster(GameObject Clip, ThemeSelectionWindow.ThemeTypeE themeType, bool isButtonControll) : base(Clip)
        {
            _isButtonControll = isButtonControll;
            _themeType = themeType;
            _themeData = PartyData.GetThemeData(_themeType);

            _newContentLabel = new NewContentLabel(clip);
            _newContentLabel.SetLocalPosition(new Vector3(-45, 80, 0));
            _newContentLabel.SetScale(2);
            _newContentLabel.SetDepth(4);

            if (!_isButtonControll)
            {
                _lockerIcon = GOManager.GetChildByName(Clip, "LockerIcon").GetComponent<UISprite>();
                // The theme's dayType string must match a CalendarDay.ColorE member name, or
                // Enum.Parse throws.
                TypeColor = CalendarDay.GetColor((CalendarDay.ColorE)System.Enum.Parse(typeof(CalendarDay.ColorE), _themeData.dayType));

                UpdateVisual();
            }
        }

        public override void SetUnavailable(bool value)
        {
            base.SetUnavailable(value);

            if (!_isButtonControll)
            {
                _lockerIcon.cachedGameObject.SetActive(value);
            }
        }

        private void UpdateVisual()
        {
            SetButtonSprite(_themeData.face);
        }

        public ThemeSelectionWindow.ThemeTypeE GetThemeType()
        {
            return _themeType;
        }

        public void ShowNewContentLabel(bool state)
        {
            _newContentLabel.Show(state);
        }

        public ThemeData GetData()
        {
            return _themeData;
        }

        public override void ClickAction()
        {
            // Unavailable posters ignore clicks completely, including the base handling.
            if (GetUnavailable())
                return;

            base.ClickAction();

            if (!_isButtonControll)
            {
                ShowNewContentLabel(false);
                // The window learns about this poster before the toggle, so a deselecting click
                // sets it as current and ResetCurrentTheme then clears it.
                WindowsController.Instance.ThemeSelectionWindow.ChangeCurrentTheme(this);
                if (Selected)
                {
                    Selected = false;
                    WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose().ShowAllShadow(false);
                    WindowsController.Instance.ThemeSelectionWindow.ResetCurrentTheme();
                    // Calls OnHover(true) on the clip's components so the poster shows its hover
                    // state again after being deselected.
                    clip.SendMessage("OnHover", true);
                }
                else
                {
                    // Other posters are deselected first, so only this one stays selected.
                    WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose().DeselectAll();
                    Selected = true;

                    if (WindowsController.Instance.ThemeSelectionWindow.IsThemeUnknown())
                    {
                        TipController.ShowTip(TipController.TipMessageE.UnknownCompatibility, false);
                    }
                    else
                    {
                        TipController.ShowTip(TipController.TipMessageE.PartyPopularity, false);
                    }
                }

                ShowShadow(false);
            }
        }

        public override void OnHoverEnter()
        {
            if (GetUnavailable())
                return;

            base.OnHoverEnter();

            if (!_isButtonControll)
            {
                // The final argument true marks a hover start; OnHoverExit sends the same call
                // with false.
                WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose().
                    SetHit(_themeData.name, TypeColor, clip.transform.localPosition, true);
            }

            ShowShadow(false);
        }


        public void UpdateLabel()
        {
            if (clip != null)
            {
                UILabel label = clip.GetComponentInChildren<UILabel>();
                if (label != null)
                {
                    // The label's current text is the translation key, so each call translates and
                    // upper-cases whatever text the label holds at that moment.
                    label.text = Lang.Transl(label.text).ToUpper();
                }
            }
        }

        public override void OnHoverExit()
        {
            if (GetUnavailable())
                return;

            base.OnHoverExit();

            if(!_isButtonControll) { 
                WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose().
                    SetHit(_themeData.name, TypeColor, clip.transform.localPosition, false);
            }

            // The shadow only appears when another theme is current (a non-zero type) and this
            // poster is not the selected one.
            if (!Selected && WindowsController.Instance.ThemeSelectionWindow.CurrentThemeType != 0)
            {
                ShowShadow(true);
            }
        }

        public override void Destruct()
        {
            base.Destruct();
        }
    }
}
