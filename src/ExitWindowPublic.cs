/*
 * Exit menu of the workshop editor, built from the ExitWindowPublic prefab. Its five buttons only
 * route elsewhere: update, save and publish open the save/publish window in the matching mode,
 * back reopens the menu, and quit leaves the workshop. Init also sets CanShowInPlayMode to false.
 */
using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;

public class ExitWindowPublic : WindowBase
{
    private ButtonBase _saveButton;
    private ButtonBase _publishButton;
    private ButtonBase _updateButton;
    private ButtonBase _backButton;
    private ButtonBase _quitButton;

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, (GameObject)Resources.Load("Workshop/ExitWindowPublic")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);
        // Each named child must exist and carry a UIButton, because GetComponent is called
        // directly on the lookup result.
        _updateButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "UpdateButton").GetComponent<UIButton>(), ShowUpdateMenu);
        _backButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "BackButton").GetComponent<UIButton>(), CloseMenu);
        _saveButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "SaveButton").GetComponent<UIButton>(), ShowSaveMenu);
        _publishButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "PublishButton").GetComponent<UIButton>(), ShowPublishMenu);
        _quitButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "QuitButton").GetComponent<UIButton>(), Quit);
        SetPosition(new Vector3(0f, 120f, -100.0f));
        CanShowInPlayMode = false;
        return this;
    }

    void ShowUpdateMenu()
    {
        WindowsController.ShowSavePublishWindow(SavePublishWindow.SavePublishType.UpdateType);
    }

    void ShowSaveMenu()
    {
        WindowsController.ShowSavePublishWindow(SavePublishWindow.SavePublishType.SaveType);
    }

    void ShowPublishMenu()
    {
        // Publishing goes ahead only when the warning window's item check returns false. Otherwise
        // the warning window is shown and the save/publish window is not opened.
        if (!WindowsController.Instance.WarningWindow.CheckCountItemsFromStart())
        {
            WindowsController.ShowSavePublishWindow(SavePublishWindow.SavePublishType.PublishType);
        }
        else
        {
            WindowsController.ShowWarnignWindows();
        }
    }

    void CloseMenu()
    {
        WindowsController.OpenMenu();
    }

    void Quit()
    {
        WorkshopController.QuitWorkshop(true, BrisaZoMainMenu.BrisaZoAction.OpenWorkshopMainScreen);
    }
    
}
