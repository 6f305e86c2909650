/*
 * Wraps one grade button on a UIButton clip with a Selected sprite and a Shadow sprite. Clicking
 * asks GradeLocationWindow to deactivate all grade buttons, then marks this one active and runs
 * the stored callback. The active setter keeps both sprites in step, showing Selected and hiding
 * Shadow. Hovering hides the shadow only while the button is inactive.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;

public class ButtonGradeLocation
{
    private Assets.Scripts.Workshop.Windows.ButtonBase _mainButton;
    private UISprite _selectedSprite;
    private UISprite _shadow;
    public GameObject clip;
    private bool _active;
    private GradeController.GradeTypeE _grade;
    private System.Action _clickAction;

    public ButtonGradeLocation(GameObject Clip, GradeController.GradeTypeE Grade)
    {
        clip = Clip;
        _grade = Grade;
        _mainButton = new Assets.Scripts.Workshop.Windows.ButtonBase();
        UIButton but = clip.GetComponent<UIButton>();
        _mainButton.Init(but, MainClickAction);
        _mainButton.SetHoverEnter(HoverEnterAction);
        _mainButton.SetHoverExit(HoverExitAction);


        _selectedSprite = GOManager.GetChildByName(clip, "Selected").GetComponent<UISprite>();
        _shadow = GOManager.GetChildByName(clip, "Shadow").GetComponent<UISprite>();
    }

    /// <summary>
    /// Setting true shows Selected and hides Shadow, and setting false does the reverse.
    /// </summary>
    public bool active
    {
        get { return _active; }
        set
        {
            _selectedSprite.gameObject.SetActive(value);
            _shadow.gameObject.SetActive(!value);
            _active = value;
        }
    }

    private void HoverEnterAction()
    {
        if (active)
            return;
        _shadow.gameObject.SetActive(false);
    }

    private void HoverExitAction()
    {
        if (active)
            return;
        _shadow.gameObject.SetActive(true);
    }
    private void MainClickAction()
    {
        // Deactivation runs before active is set to true, so whatever DeActivateAllButtons resets
        // happens before this button is marked.
        Assets.Scripts.Workshop.WindowsController.Instance.GradeLocationWindow.DeActivateAllButtons();
        active = true;
        if (_clickAction != null)
            _clickAction();
    }

    /// <summary>
    /// Holds only one callback, and a new call replaces the previous one.
    /// </summary>
    public void AddClickAction(System.Action act)
    {
        _clickAction = act;
    }

    public GradeController.GradeTypeE GetGrade()
    {
        return _grade;
    }

    public void Destruct()
    {
        _mainButton.Destruct();
        clip = null;
        _selectedSprite = null;
        _shadow = null;
    }
}
