/*
 * Builds the grade picker from its prefab, with one button for each value of
 * GradeController.GradeTypeE in declaration order, each found as a child named "Grade" followed by
 * the value's name. The first button starts active. The two sign sprites take their names from the
 * input-sign controller's current left and right grade buttons, and UpdateSigns can be called
 * again when those change. Destruct tears down every button before the base window.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// The location grade picker on the world map: one button per grade (A, B, C), one active at a
/// time, with the input signs for changing the grade left and right.
/// </summary>
public class GradeLocationWindow : WindowBase
{
    private List<ButtonGradeLocation> _buttons = new List<ButtonGradeLocation>();
    private UISprite _signLeft;
    private UISprite _signRight;

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/GradeLocationWindow/GradeLocationWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);

        foreach (GradeController.GradeTypeE grade in System.Enum.GetValues(typeof(GradeController.GradeTypeE)))
            _buttons.Add(new ButtonGradeLocation(GOManager.GetChildByName(DragContent.gameObject, "Grade" + grade), grade));
        DeActivateAllButtons();
        // Clearing every button first keeps a single one active, and the first enum value starts
        // selected.
        _buttons[0].active = true;

        _signLeft = GOManager.GetChildByName(DragContent.gameObject, "SignLeft").GetComponent<UISprite>();
        _signRight = GOManager.GetChildByName(DragContent.gameObject, "SignRight").GetComponent<UISprite>();
        UpdateSigns();
        SetPosition(Vector3.zero);
        return this;
    }

    public void DeActivateAllButtons()
    {
        _buttons.ForEach(e => e.active = false);
    }

    public void UpdateSigns()
    {
        // The names of the sign values double as the sprite names to show.
        _signLeft.spriteName = InputButtonSignController.Instance.GetChangeGradeLeftButtonSign().ToString();
        _signRight.spriteName = InputButtonSignController.Instance.GetChangeGradeRightButtonSign().ToString();
    }

    public override void Destruct()
    {
        _buttons.ForEach(e => e.Destruct());
        _buttons.Clear();
        base.Destruct();
    }
}
