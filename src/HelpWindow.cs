/*
 * Help window loaded from the HelpWindow prefab, with a single close button that calls
 * HideOutWindow.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

public class HelpWindow : WindowBase
{
    private ButtonBase _closeWindowButton;
    private UIScrollView _scrollViewComp;

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, (GameObject) Resources.Load("Workshop/HelpWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);

        // Here DragContent is looked up by name from the clip, unlike the other windows, which use
        // the DragContent property.
        GameObject dragContent    = GOManager.GetChildByName(Clip.gameObject, "DragContent");
        _closeWindowButton = AddButton(GOManager.GetChildByName(dragContent, "CloseWindowButton").GetComponent<UIButton>(), CloseWindowAction);
        
        SetPosition(new Vector3(20f,-100f, 0));

        return this;
    }
    
    void CloseWindowAction()
    {
        Debug.Log("CloseWindowAction");
        HideOutWindow();        
    }

    public override void Destruct()
    {
        // The close button is destroyed explicitly before the base window teardown.
        _closeWindowButton.Destruct();
        base.Destruct();
    }
}
