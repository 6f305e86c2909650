/*
 * Wraps a menu button whose hover state shows a row of separate letter labels that jump to random
 * offsets and angles. The constructor registers the clip with the owning window, finds the Hovered
 * child with its widget and LetterNguiGenerator, hides that layer and builds the letters. Hover
 * enter tweens the letters to their stored random pose and fades the layer in. Hover exit kills
 * that sequence, hides the layer and snaps the letters back to their saved positions.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using UnityEngine;

public class ButtonRandText
{
    public GameObject clip;
    private ButtonBase _button;
    private UIWidget _widgetHovered;
    private LetterNguiGenerator _letterGenerator;
    private Sequence _seq;
    /// <summary>
    /// Kept in step with the clip's active state by SetActive; MainMenu reads it for layout and
    /// navigation.
    /// </summary>
    public bool IsActive = true;
    private bool _isHover;
    private int _priority;

    public int Priority
    {
        get { return _priority;}
        set { _priority = value;}
    }

    public ButtonRandText(GameObject Clip, System.Action OnClick, WindowBase window)
    {
        clip = Clip;

        UIButton button = clip.GetComponent<UIButton>();

        GameObject hovered = GOManager.GetChildByName(clip, "Hovered");
        _widgetHovered = hovered.GetComponent<UIWidget>();

        _letterGenerator = hovered.GetComponent<LetterNguiGenerator>();

        // The click is wrapped so the cursor returns to normal before the caller's action runs;
        // with a null OnClick it only resets the cursor.
        _button = window.AddButton(button, () =>
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
            if (OnClick != null) OnClick();
        }, "button");
        _button.SetHoverEnter(HoverEnterAction);
        _button.SetHoverExit(HoverExitAction);

        _widgetHovered.alpha = 0;

        _letterGenerator.Init();
        _letterGenerator.Generate();
    }

    private void HoverEnterAction()
    {
        // Guards against repeated enter events so a running scatter tween is not restarted.
        if (_isHover) return;
        _isHover = true;
        
        TweenLetters();
        // The tween has already read this hover's targets, so Generate only prepares new random
        // values for the next hover.
        _letterGenerator.Generate();

        CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
    }

    public void SetText(string text)
    {
        _button.SetLabel(text);
        // Old letter objects are destroyed first because Init clears the list without destroying
        // them.
        _letterGenerator.ClearLetters();
        _letterGenerator.Init();
        _letterGenerator.Generate();
    }

    private void HoverExitAction()
    {
        _isHover = false;
        ResetLettersPos();
        CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
    }

    private void TweenLetters()
    {
        _seq = new Sequence {id = "TweenLetters"};

        // All letter tweens start at 0 and run 0.2 s; the angle tween is relative, and the Hovered
        // widget fades to full alpha in 0.1 s.
        for (var i = 0; i < _letterGenerator.lettersList.Count; i++)
        {
            var pos = _letterGenerator.lettersList[i].randPos;
            var angle = _letterGenerator.lettersList[i].randAngle;
            _seq.Insert(0f, HOTween.To(_letterGenerator.lettersList[i].transform, 0.2f, new TweenParms().Prop("localPosition", pos).Ease(EaseType.Linear)));
            _seq.Insert(0f, HOTween.To(_letterGenerator.lettersList[i].transform, 0.2f, new TweenParms().Prop("localEulerAngles", new Vector3(0f, 0f, angle), true).Ease(EaseType.Linear)));
        }

        _seq.Insert(0f, HOTween.To(_widgetHovered, 0.1f, new TweenParms().Prop("alpha", 1).Ease(EaseType.Linear)));
        _seq.Play();
    }

    private void ResetLettersPos()
    {
        if (_seq != null) _seq.Kill();

        _widgetHovered.alpha = 0;

        for (var i = 0; i < _letterGenerator.lettersList.Count; i++)
        {
            _letterGenerator.lettersList[i].transform.localPosition = _letterGenerator.lettersList[i].normalPos;
            _letterGenerator.lettersList[i].transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
    }

    public void SetActive(bool value)
    {
        clip.SetActive(value);
        IsActive = value;
    }

    public void SetY(int value)
    {
        // Only y changes; x and z are kept.
        var clip = this.clip.transform.localPosition;
        clip.y = value;
        this.clip.transform.localPosition = clip;
    }

    public void Destruct()
    {
        _button.Destruct();
        if (_seq != null) _seq.Kill();
    }
}
