using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;

/// <summary>
/// Exit menu of the level editor for a level never published: save, publish, back to the editor
/// and quit to the workshop main screen (ExitWindowPublic adds update).
/// </summary>
public class ExitWindowLocal : WindowBase
{
    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, (GameObject)Resources.Load("Workshop/ExitWindowLocal")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);
        AddButton(GOManager.GetChildByName(DragContent.gameObject, "BackButton").GetComponent<UIButton>(), WindowsController.OpenMenu);
        AddButton(GOManager.GetChildByName(DragContent.gameObject, "SaveButton").GetComponent<UIButton>(), ShowSaveMenu);
        AddButton(GOManager.GetChildByName(DragContent.gameObject, "PublishButton").GetComponent<UIButton>(), ShowPublishMenu);
        AddButton(GOManager.GetChildByName(DragContent.gameObject, "QuitButton").GetComponent<UIButton>(), Quit);
        SetPosition(new Vector3(0f, 120f, -100.0f));
        CanShowInPlayMode = false;
        return this;
    }

    void ShowSaveMenu()
    {
        WindowsController.ShowSavePublishWindow(SavePublishWindow.SavePublishType.SaveType);
    }

    /// <summary>
    /// As in ExitWindowPublic: a level with warnings shows them instead of the publish dialog.
    /// </summary>
    void ShowPublishMenu()
    {
        if (!WindowsController.Instance.WarningWindow.CheckCountItemsFromStart())
            WindowsController.ShowSavePublishWindow(SavePublishWindow.SavePublishType.PublishType);
        else
            WindowsController.ShowWarnignWindows();
    }

    void Quit()
    {
        WorkshopController.QuitWorkshop(true, BrisaZoMainMenu.BrisaZoAction.OpenWorkshopMainScreen);
    }
}
