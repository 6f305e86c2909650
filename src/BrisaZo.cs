/*
 * Bootstraps a scene that starts straight into play. It initialises objects, frame updates, input
 * and the display from the EnterPoint component, loads that entry point's level, places aligners,
 * starts the in-game controllers, and then sets EnterPoint.appIsInit. It always returns true.
 */
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.DisplayManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Item;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Controllers.Game;
using UnityEngine;

public static class BrisaZo
{
    public static bool Init()
    {
        var enterPoint = GameObject.Find("EnterPoint").GetComponent<EnterPoint>();
        
        GOManager.Init();
        FrameCreator.Init();
        InputButtonSignController.Instance.Init();

        DisplayController.Init(enterPoint.Override, (int)enterPoint.ScreenOverride.x, (int)enterPoint.ScreenOverride.y, 1f);

        ItemTemplateList.Instance.Create();
       
        LevelManager.LoadLevel(enterPoint.Level);
        // Places every active Aligner right after the level loads. Here AlignerController.Init,
        // which records the display size, runs only afterwards.
        AlignerController.UpdateEditorScene();

        AreaManager.Init();
        TargetController.Init();
        AlignerController.Init();
        NpcController.Init();
        UObjectsController.Init();
        NpcVehicleController.Instance.Init();
        SpawnerController.Init();

        GameController.Init();

        EnterPoint.appIsInit = true;
        LevelManager.InitLevelList();
        return true;
    }
}
