/*
 * Base poster for the selection windows. It wraps a prefab with a UIButton, a Background sprite, a
 * Shadow sprite and optional Frame and FrameActive sprites. The button's click and hover events
 * run ClickAction, OnHoverEnter and OnHoverExit, and each does nothing while the poster is
 * unavailable. Hover and selection share the frame sprites. Hovering swaps in a pulsing active
 * frame. Selecting swaps in a still active frame, raises the background depth and enlarges the
 * clip, and hover changes are ignored while selected.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// базоввый класс постера
/// </summary>
public class PosterBase
{
    
    private ButtonBase _button;
    public GameObject clip;
    private System.Action _clickAction;
    protected UISprite background;
    private bool _isLocked;
    private bool _isNextButton;
    private bool _isBackButton;
    private UISprite _frame;
    private UISprite _frameActive;
    private bool _hovered;
    private bool _selected;

    /// <summary>
    /// глубина заднего фона постера
    /// </summary>
    private int _depthDefault;

    /// <summary>
    /// состояние - на экране или нет
    /// </summary>
    public bool IsShow;

    private Color _dayTypeColor;
    private UISprite _shadowSprite;
    private bool _unavailable;

    /// <summary>
    /// конструктор
    /// </summary>
    /// <param name="Clip"></param>
    public PosterBase(GameObject Clip)
    {
        clip = Clip;
        UIButton uiButton = clip.GetComponent<UIButton>();
        _button = new ButtonBase();
        // ClickAction is virtual, so a subclass that overrides it also changes what the button's
        // click does.
        _button.Init(uiButton, ClickAction, "button");

        background = GOManager.GetChildByName(clip, "Background").GetComponent<UISprite>();
        _button.SetHoverEnter(OnHoverEnter);
        _button.SetHoverExit(OnHoverExit);
        GameObject goFrame = GOManager.GetChildByName(clip, "Frame");
        // Frame and FrameActive are optional in the prefab; every later use checks them for null,
        // except TypeColor.
        if (goFrame!=null) _frame = goFrame.GetComponent<UISprite>();
        GameObject goFrameActive = GOManager.GetChildByName(clip, "FrameActive");
        if (goFrameActive != null) _frameActive = goFrameActive.GetComponent<UISprite>();
        _shadowSprite = GOManager.GetChildByName(clip, "Shadow").GetComponent<UISprite>();
        // Setting the property runs ActiveFrame(false), so the poster starts with the plain frame
        // shown and no pulse.
        Hovered = false;
        // The depth captured here is what deselection restores.
        _depthDefault = background.depth;
    }

    public void ShowShadow(bool state)
    {
        _shadowSprite.gameObject.SetActive(state);
        // An unavailable poster keeps its shadow even when asked to hide it.
        if (GetUnavailable() && !state)
        {
            _shadowSprite.gameObject.SetActive(true);
        }
    }

    public Color TypeColor
    {
        get { return _dayTypeColor; }
        set
        {
            _dayTypeColor = value;
            _frameActive.color = _dayTypeColor;
        }
    }

    public bool isLocked
    {
        get { return _isLocked; }
        set { _isLocked = value; }
    }

    /// <summary>
    /// заблокирован ли постор
    /// </summary>
    public bool Unavailable
    {
        get { return _unavailable; }
        set { _unavailable = value; }
    }
    public bool GetUnavailable()
    {
        return _unavailable;
    }

    /// <summary>
    /// The base version only stores the flag; the shadow is shown or hidden separately through
    /// ShowShadow.
    /// </summary>
    public virtual void SetUnavailable(bool value)
    {
        _unavailable = value;
    }

    /// <summary>
    /// установка спрайта кнопки
    /// </summary>
    /// <param name="spriteName"></param>
    protected void SetButtonSprite(string spriteName)
    {
        _button.SetSprite(spriteName);
    }

    /// <summary>
    /// это кнопка следующий
    /// </summary>
    public bool isNextButton
    {
        get { return _isNextButton; }
        set { _isNextButton = value; }
    }

    /// <summary>
    /// это кнопка предыдущий
    /// </summary>
    public bool isBackButton
    {
        get { return _isBackButton; }
        set { _isBackButton = value; }
    }

    public string GetSpriteName()
    {
        return background.spriteName;
    }

    /// <summary>
    /// курсор над постером
    /// </summary>
    public bool Hovered
    {
        get { return _hovered; }
        set
        {
            _hovered = value;
            ActiveFrame(_hovered);
        }
    }

    /// <summary>
    /// постер выбран
    /// </summary>
    public bool Selected
    {
        get { return _selected; }
        set
        {
            _selected = value;
            SelectedFrame(_selected);
        }
    }

    /// <summary>
    /// завесит ли выбран ли постер
    /// </summary>
    /// <param name="state"></param>
    private void SelectedFrame(bool state)
    {
        // Any hover pulse is stopped and the frame scale reset before the selected look is
        // applied.
        if (_frameActive != null) StopTweenActiveFrame();
        if (_frame != null) _frame.gameObject.SetActive(!state);
        if (_frameActive != null) _frameActive.gameObject.SetActive(state);

        if (state)
        {
            // Each selection adds 10 to the depth, while deselection restores the recorded default
            // rather than subtracting.
            background.depth += 10;
            HOTween.To(clip.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1.18f, 1.18f, 1f)).Ease(EaseType.EaseOutBack));
        }
        else
        {
            background.depth = _depthDefault;
            HOTween.To(clip.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseOutBack));
        }
    }

    /// <summary>
    /// завестит активный курсор
    /// </summary>
    /// <param name="state"></param>
    /// <param name="instance"></param>
    private void ActiveFrame(bool state, bool instance = false)
    {
        // While selected, hover changes leave the frames alone, so the selected look is kept.
        if (_selected)
        {
            return;
        }
        if (_frame != null) _frame.gameObject.SetActive(!state);
        if (_frameActive != null)
        {
            _frameActive.gameObject.SetActive(state);
            // Instant mode swaps the frames without starting or stopping the pulse tween.
            if (!instance)
            {
                if (state)
                {
                    StartTweenActiveFrame();
                }
                else
                {
                    StopTweenActiveFrame();
                }
            }
        }
    }

    /// <summary>
    /// показать или закрыть
    /// </summary>
    /// <param name="state"></param>
    public void Show(bool state)
    {
        clip.SetActive(state);
        // Sets the backing field directly, so showing a poster marks it hovered and shows its
        // active frame without starting the pulse.
        _hovered = state;
        IsShow = state;
        ActiveFrame(state,true);
    }

    /// <summary>
    /// срабатывает на клике
    /// </summary>
    public virtual void ClickAction()
    {
        // Unavailable posters swallow clicks, and a click with no delegate set does nothing.
        if (_unavailable)
        {
            return;
        }
        if (_clickAction != null)
        {
            _clickAction();
        }
    }

    /// <summary>
    /// установка делегата при клике
    /// </summary>
    /// <param name="action"></param>
    public void OnClickAction(System.Action action)
    {
        _clickAction = action;
    }

    /// <summary>
    /// при наведении
    /// </summary>
    public virtual void OnHoverEnter()
    {
        if (_unavailable)
        {
            return;
        }
        CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
        Hovered = true;
    }

    /// <summary>
    /// при отводе курсора мыши
    /// </summary>
    public virtual void OnHoverExit()
    {
        // Like hover enter, this is ignored while the poster is unavailable.
        if (_unavailable)
        {
            return;
        }
        CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
        Hovered = false;
    }

    private void StartTweenActiveFrame()
    {
        // Pulses the active frame by adding 0.03 to its x and y scale relative to the current
        // value, reversing every 0.25 s. It loops until StopTweenActiveFrame kills it.
        HOTween.To(_frameActive.transform, 0.25f, new TweenParms().Prop("localScale", new Vector3(0.03f, 0.03f, 0f), true).Ease(EaseType.EaseInOutBack).Loops(-1, LoopType.YoyoInverse));
    }

    private void StopTweenActiveFrame()
    {
        // Kills every HOTween tween on the frame's transform and sets its scale back to 1.
        HOTween.Kill(_frameActive.transform);
        _frameActive.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public virtual void Destruct()
    {
        _button.Destruct();
        _clickAction = null;
        background = null;
        NGUITools.Destroy(clip);
    }
}
