/*
 * Shows status mod icons in two grids, Positive and Negative, each pre-filled with ten hidden
 * icons from the same prefab. SetMods fills the icons for one side in order and shows them with
 * hover hints and the current invert flag; Reset hides every icon. GetModsFromString turns a
 * slash-separated string into mod values. The nested ModIcon type wraps one icon: a background
 * color set by sign, an optional label, a hover frame that opens the shared hint window, and fade
 * tweens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using UnityEngine;

public class ModsController
{
    private List<ModIcon> _modsList = new List<ModIcon>();
    public GameObject Clip;

    private UIGrid _positiveGrid;
    private UIGrid _negativeGrid;
    /// <summary>
    /// Number of icons created per grid, which is also the most mods one SetMods call can show for
    /// a side.
    /// </summary>
    private const int MAX_IN_ROW = 10;
    private GameObject _modPrefab;
    /// <summary>
    /// Read only when SetMods runs, so SetInvert does not change icons that are already showing.
    /// </summary>
    private bool allInvert = false;

    public ModsController(GameObject clip)
    {
        Clip = clip;

        _positiveGrid = Clip.GetChildByName("Positive").GetComponent<UIGrid>();
        _negativeGrid = Clip.GetChildByName("Negative").GetComponent<UIGrid>();

        InitMods();
    }

    public void SetInvert(bool value)
    {
        allInvert = value;
    }

    void InitMods()
    {
        _modPrefab = Resources.Load("Windows/ThemeSelectionWindow/Mod") as GameObject;

        for (int i = 0; i < MAX_IN_ROW; i++)
        {
            var mod = new ModIcon(NGUITools.AddChild(_positiveGrid.gameObject, _modPrefab), false);
            _modsList.Add(mod);
        }

        for (int i = 0; i < MAX_IN_ROW; i++)
        {
            var mod = new ModIcon(NGUITools.AddChild(_negativeGrid.gameObject, _modPrefab), true);
            _modsList.Add(mod);
        }

        // All twenty icons start hidden until SetMods turns some on.
        _modsList.ForEach(e => e.SetActive(false));
    }

    public void Reset()
    {
        _modsList.ForEach(e => e.SetActive(false));
    }

    public void SetMods(List<NpcStatusDataController.StatusModE> modsList, bool IsNegative)
    {
        // The first ten icons are the positive ones and the last ten the negative ones. Filtering
        // on IsNegative keeps that order.
        var rightCols = _modsList.Where(e => e.IsNegative == IsNegative).ToList(); //выбираем иконки относящиеся к данному контейнеру (пол)
        // Icons past modsList.Count are not hidden here, so leftovers from an earlier, longer list
        // stay visible unless Reset runs first. A list longer than ten makes rightCols[i] throw.
        for (int i = 0; i < modsList.Count; i++)
        {
            rightCols[i].SetActive(true);
            rightCols[i].SetType(modsList[i]);
            // Invert follows the current setting on every call, so reused icons do not keep an old
            // state.
            rightCols[i].SetInvert(allInvert);
            rightCols[i].ShowHint(true);
        }

        _negativeGrid.Reposition();
        _positiveGrid.Reposition();
    }

    public static List<NpcStatusDataController.StatusModE> GetModsFromString(string value)
    {
        var result = new List<NpcStatusDataController.StatusModE>();

        // Null or empty input gives an empty list.
        if (value == null || value == String.Empty)
            return result;

        // For example, "A / B" splits into "A " and " B", and each is trimmed before lookup.
        var ar = value.Split('/');
        for (int i = 0; i < ar.Length; i++)
        {
            result.Add(NpcModController.getModFromString(ar[i].Trim()));
        }
        return result;
    }

    public class ModIcon
    {
        public NpcStatusDataController.StatusModE type;
        public bool IsNegative;
        public bool IsInvert; //инвертированно - например в течении дня при наличии мода скидки увеличивается цена и наоборот.
        public bool isInNeed; //мод важен для выполнения запроса

        private UISprite _icon;
        public GameObject Clip;
        public Transform transf;

        private UISprite _bg;
        private UILabel _label;
        public ButtonBase _button;
        private UISprite _frameHover;

        /// <summary>
        /// A Label child and a UIButton are both optional. Without a button, _button and
        /// _frameHover stay null, and ShowHint has no effect.
        /// </summary>
        public ModIcon(GameObject clip, bool IsNegative, bool isNeed = false)
        {
            Clip = clip;
            transf = Clip.transform;
            _icon = Clip.GetComponent<UISprite>();
            _bg = Clip.GetChildByName("Bg").GetComponent<UISprite>();
            isInNeed = isNeed;

            SetIsNegative(IsNegative);

            var lab = Clip.GetChildByName("Label");
            if (lab != null)
            {
                _label = lab.GetComponent<UILabel>();
            }

            UIButton btn = Clip.GetComponent<UIButton>();
            if (btn != null)
            {
                // Clearing tweenTarget stops NGUI from tinting the icon on hover; the Frame
                // sprite's alpha shows hover instead.
                btn.tweenTarget = null;
                _button = new ButtonBase();
                // Registered with no click action; the button is used only for hover.
                _button.Init(btn, null, "button"); 
                _frameHover = Clip.GetChildByName("Frame").GetComponent<UISprite>();
                _frameHover.alpha = 0;
            }
        }

        /// <summary>
        /// Only registers the hover callbacks; passing false does not remove ones registered
        /// earlier.
        /// </summary>
        public void ShowHint(bool value = true)
        {
            if (value && _button != null)
            {
                _button.SetHoverEnter(HoverEnter);
                _button.SetHoverExit(HoverExit);
            }
        }

        public void SetLabel(string value)
        {
            if (_label == null)
                return;
            _label.text = value;
        }

        public void HoverEnter()
        {
            _frameHover.alpha = 1;
            // The hint is flagged negative only for a negative mod that is not inverted; an
            // inverted negative mod is shown like a positive one.
            WindowsController.Instance.HintUniversalWindow.ShowHint(type.ToString(), String.Empty, (IsNegative && !IsInvert));
        }

        public void HoverExit()
        {
            _frameHover.alpha = 0;
            WindowsController.Instance.HintUniversalWindow.HideHint();
        }


        public void SetType(NpcStatusDataController.StatusModE type)
        {
            this.type = type;
            // Both the sprite and the GameObject take the enum's name.
            _icon.spriteName = type.ToString();
            Clip.name = type.ToString();
        }

        public void SetInvert(bool value)
        {
            IsInvert = value;
        }

        public void SetIsNegative(bool value)
        {
            IsNegative = value;
            _bg.color = IsNegative ? new Color(0.76f, 0.03f, 0.1f) : new Color(0f, 0.65f, 0.4f);
        }

        public void SetActive(bool value = true)
        {
            Clip.SetActive(value);
        }

        /// <summary>
        /// Color channels run from 0 to 1, so an int alpha is in effect 0 (clear) or 1 (opaque) or
        /// beyond range.
        /// </summary>
        public void SetAlpha(int alpha)
        {
            _icon.color = new Color(_icon.color.r, _icon.color.g, _icon.color.b, alpha);
        }

        /// <summary>
        /// Fades the icon to alpha 1 or 0 over 0.5 s. A hidden icon is deactivated only when the
        /// fade-out finishes, and OnComplete runs in both cases.
        /// </summary>
        public void Show(bool value, Action OnComplete = null)
        {
            if (value)
            {
                SetActive(true);
            }

            int alpha = value ? 1 : 0;
            // Stops any fade still running on this icon, so two fades do not act on it at once.
            HOTween.Kill(_icon);
            HOTween.To(_icon, 0.5f,
                new TweenParms().Prop("color", new Color(_icon.color.r, _icon.color.g, _icon.color.b, alpha)).Ease(EaseType.Linear).
                    OnComplete(() =>
                    {
                        if (!value)
                        {
                            SetActive(false);
                        }

                        if (OnComplete != null)
                            OnComplete();
                    }));
        }
    }
}
