/*
 * Information window that lists how many workshop items exist and how many are selected.
 * PrintEditItemsInfo is registered with FrameCreator in Init and removed in Destruct. Each run
 * rebuilds the label from scratch, so text added with PrintCustomText lasts only until the next
 * run.
 */
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Workshop;
using UnityEngine;
using System.Linq;

public class InformationWindow : WindowBase
{
    private ButtonBase _closeWindowButton;
    private UIScrollView _scrollViewComp;

    private UILabel _textLabel;
    
    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, (GameObject)Resources.Load("Workshop/InformationWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);

        _closeWindowButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "CloseWindowButton").GetComponent<UIButton>(), CloseWindowAction);
        _textLabel         = GOManager.GetChildByName(DragContent.gameObject, "Text").GetComponent<UILabel>();
        
        SetPosition(new Vector3(0f,100f, 0));
        FrameCreator.AddNormal(PrintEditItemsInfo, 0.2f, false);
        return this;
    }

    public void PrintCustomText(string text, bool clearPrev)
    {
        // Without clearPrev, the text is appended as a new line after whatever the label already
        // holds.
        if (clearPrev)
            _textLabel.text = string.Empty;
        AddText(text);
    }

    public void PrintEditItemsInfo()
    {
        _textLabel.text = string.Empty;
        AddText("Objects on scene: " + WorkshopController.GetItemsList().Count);
        // Counts the items whose data has IsSelected set, taken from the same list used for the
        // total.
        AddText("Selected objects: " + WorkshopController.GetItemsList().Where(e=>e.GetData().IsSelected).ToList().Count);
    }

    private void AddText(string text)
    {
        // Every entry ends with a newline, so the label always has a trailing line break.
        _textLabel.text += text + "\n";
    }
    
    void CloseWindowAction()
    {
        Debug.Log("CloseWindowAction");
        HideOutWindow();        
    }
    
    public override void Destruct()
    {
        FrameCreator.RemoveNormal(PrintEditItemsInfo);
        _closeWindowButton.Destruct();
        base.Destruct();
    }
}
