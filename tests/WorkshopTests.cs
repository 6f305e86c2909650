using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Core;
using App.View;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using Steamworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The workshop editor ("Workshop" scene) driven as a player does: palette clicks, the mouse and keys.
    public class WorkshopTests : EngineTest
    {
        // The palette's prefabs (Resources/Workshop/Tools) are not written, so the palette is empty:
        // a test builds the tool it needs by hand as its prefab is wired (a button with its label and
        // mods row, the "Item" content holding the spawner and the palette groups) and the window
        // takes it in as it does its loaded prefabs.
        static GameObject ToolContent(string name, params WorkshopSelectorObject.TypeGroupE[] groups)
        {
            var clip = new GameObject(name);
            clip.AddComponent<UISprite>().width = 100;
            clip.AddComponent<UIButton>();
            Child(clip, "Mods").AddComponent<UIGrid>();
            Child(clip, "Label").AddComponent<UILabel>().text = name;
            GameObject content = Child(clip, "Item");
            content.AddComponent<WorkshopSelectorObject>().listGroup = groups.ToList();
            return content;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        static ScrollItemBase AddTool(GameObject content)
        {
            var tool = new ScrollItemBase(content.transform.parent.gameObject);
            WindowsController.Instance.ToolSelectorWindow.GetAllItemsList().Add(tool);
            return tool;
        }

        // An object tool: its spawner makes one object of the prefab named as the tool, where the mouse is.
        static ScrollItemBase ObjectTool(string name, UObjectBase.ObjectAiTypeE type, params WorkshopSelectorObject.TypeGroupE[] groups)
        {
            GameObject content = ToolContent(name, groups);
            var spawner = content.AddComponent<SpawnerObject>();
            spawner.Name = name;
            spawner.Pathes = new[] { name };
            spawner.AiType = type;
            spawner.SpawnArea = Vector2.zero;
            return AddTool(content);
        }

        static ScrollItemBase Tool(string name)
        {
            return WindowsController.Instance.ToolSelectorWindow.GetAllItemsList().First(e => e.GetName() == name);
        }

        // A click on a palette item, the mouse moved to the screen point and a left click there drops it.
        static WorkshopEditItem Place(string name, float x, float y)
        {
            Tool(name).Clip.SendMessage("OnClick");
            ClickAt(x, y);
            return WorkshopController.GetItemsList().Last();
        }

        static void Key(KeyCode key)
        {
            Input.SetKey(key, true);
            EngineLoop.RunFrame();
            Input.SetKey(key, false);
            EngineLoop.RunFrame();
        }

        static void Select(WorkshopEditItem item)
        {
            WorkshopController.DeselectAll();
            item.SetSelected(true);
        }

        [Fact]
        public void EditorPlacesMovesFlipsDeletesThenSavesAndLoadsTheLevel()
        {
            StartScene("Workshop", 5);
            Assert.Empty(WorkshopController.GetItemsList());
            ObjectTool("Speaker", UObjectBase.ObjectAiTypeE.Speaker, WorkshopSelectorObject.TypeGroupE.Furniture, WorkshopSelectorObject.TypeGroupE.Equipment);
            ObjectTool("Sofa", UObjectBase.ObjectAiTypeE.Decor, WorkshopSelectorObject.TypeGroupE.Furniture, WorkshopSelectorObject.TypeGroupE.Decor);

            WorkshopEditItem speaker = Place("Speaker", 740f, 360f);
            WorkshopEditItem sofa = Place("Sofa", 540f, 460f);
            Assert.Equal(2, WorkshopController.GetItemsList().Count);
            Assert.False(speaker.GetData().IsDragged);
            Vector2 at = Camera.main.ScreenToWorldPoint(new Vector3(740f, 360f, 0f));
            Assert.Equal(at, (Vector2)speaker.Clip.transform.position);
            Assert.Equal(at + new Vector2(-2f, 1f), (Vector2)sofa.Clip.transform.position);

            Select(speaker);
            Key(KeyCode.RightArrow);
            Key(KeyCode.Space);
            Assert.Equal(at.x + 0.5f, speaker.Clip.transform.position.x, 3);
            Assert.True(speaker.GetData().UobjRef.GetSpawnerData().IsFlipped);

            Select(sofa);
            Key(KeyCode.Delete);
            Assert.Equal(new[] { speaker }, WorkshopController.GetItemsList());

            WorkshopFileController.Save("My level", "Two items, one left");
            string folder = Path.Combine(WorkshopFileController.Instance.workshopFilesDataPath, WorkshopController.Instance.workshopUGCData.path);
            Assert.True(File.Exists(Path.Combine(folder, "level")));
            Assert.True(File.Exists(Path.Combine(folder, "preview.png")));
            // The browser's image loader takes the preview path that the level's record keeps.
            Assert.Null(new WWW(WorkshopFileController.GetLocalFileLevelData(WorkshopController.Instance.workshopUGCData.path).itemPreviewPath).error);

            // The editor left and opened again on the saved level (as Edit does) brings back the same item.
            WorkshopController.QuitWorkshop(false);
            BrisazoWorkshop.workshopLevelPath = folder;
            StartScene("Workshop", 5);
            WorkshopEditItem loaded = Assert.Single(WorkshopController.GetItemsList());
            Assert.Equal("Speaker", loaded.Clip.name);
            Assert.Equal(at + new Vector2(0.5f, 0f), (Vector2)loaded.Clip.transform.position);
            Assert.True(loaded.GetData().UobjRef.GetSpawnerData().IsFlipped);
            WorkshopController.QuitWorkshop(false);
        }
    
        static void LoadWorkshopLists()
        {
            WorkshopContentController.LoadWorkshopUGC();
            for (int i = 0; i < 100 && !WorkshopContentController.CheckLoadWorkshopUGC(); i++) EngineLoop.RunFrame();
            Assert.True(WorkshopContentController.CheckLoadWorkshopUGC());
        }

        [Fact]
        public void PublishedLevelIsFoundInTheWorkshopQueriesAndSubscribed()
        {
            Assert.True(SteamManager.Initialized);
            LoadWorkshopLists();
            StartScene("Workshop", 5);
            ObjectTool("Speaker", UObjectBase.ObjectAiTypeE.Speaker, WorkshopSelectorObject.TypeGroupE.Equipment);
            Place("Speaker", 640f, 360f);

            WorkshopFileController.PublishNew("Published level", "One speaker");
            EngineLoop.RunFrames(10);
            WorkshopController.WorkshopUGCData ugc = WorkshopController.Instance.workshopUGCData;
            Assert.NotEqual(0UL, (ulong)ugc.publishedFileId);
            Assert.Equal(ugc.publishedFileId.ToString(), WorkshopFileController.GetLocalFileLevelData(ugc.path).publishedFileId);

            WorkshopController.QuitWorkshop(false);
            LoadWorkshopLists();
            WorkshopItem top = Assert.Single(WorkshopContentController.GetWorkshopUGCList());
            Assert.Equal("Published level", top.title);
            Assert.Equal(ugc.publishedFileId, top.publishedFileId);
            Assert.Contains(WorkshopContentController.GetSubscribedWorkshopUGCList(), e => e.publishedFileId == ugc.publishedFileId);
        }
    
        // A level another player published: the Steam stand-in's store (steam_workshop/items/ID) holds
        // its details and its content, the level file as the editor writes it with one speaker.
        static PublishedFileId_t OtherPlayersLevel(ulong id, string title, ulong owner = 76561197960265999UL)
        {
            string dir = Path.Combine(Application.persistentDataPath, "steam_workshop", "items", id.ToString());
            Directory.CreateDirectory(Path.Combine(dir, "content"));
            File.WriteAllText(Path.Combine(dir, "item.json"), "{ \"Id\": " + id + ", \"AppId\": " + SteamUtils.GetAppID().m_AppId
                + ", \"Owner\": " + owner + ", \"Title\": \"" + title + "\", \"Description\": \"By someone else\", \"Visibility\": 0, \"Created\": 1 }");
            var level = new WorkshopLevelData { BackGroundName = "MiamiWorkshop" };
            level.UobjSpawnerList.Add(new UObjectSpawnerData { Pathes = new[] { "Speaker" }, AiType = UObjectBase.ObjectAiTypeE.Speaker, Position = new Vector3(1f, 2f, 0f) });
            using (var w = new StreamWriter(Path.Combine(dir, "content", "level")))
                new XmlSerializer(typeof(WorkshopLevelData)).Serialize(w, level);
            File.WriteAllBytes(Path.Combine(dir, "preview.png"), new byte[0]);
            return new PublishedFileId_t(id);
        }

        // What the host's click does: the active object whose path ends with the name gets OnClick.
        static void Click(string path, int frames = 30)
        {
            GameObject go = EngineLoop.AllObjects.First(o => o.activeInHierarchy && ("/" + PathOf(o.transform)).EndsWith("/" + path));
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            EngineLoop.RunFrames(frames);
        }

        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        // The browser's list: the titles its buttons show.
        static List<string> Listed()
        {
            return EngineLoop.AllObjects.Where(o => o.activeInHierarchy && o.transform.parent != null && o.transform.parent.name == "Grid" && o.name.Contains("Item"))
                .Select(o => GOManager.GetChildByName(o, "Label").GetComponent<UILabel>().text).ToList();
        }

        // The main menu scene opens the browser, which loads the lists, when the editor's exit asks for it.
        static void OpenBrowser()
        {
            BrisaZoMainMenu.brisaZoAction = BrisaZoMainMenu.BrisaZoAction.OpenWorkshopMainScreen;
            StartScene("MainMenu", 150);
        }

        [Fact]
        public void BrowserListsSubscribesUnsubscribesAndVotes()
        {
            PublishedFileId_t theirs = OtherPlayersLevel(200001, "Their level");
            OpenBrowser();
            Assert.Equal(new[] { " 1. THEIR LEVEL" }, Listed());
            Click("Top10ListButton");
            Assert.Equal(new[] { " 1. THEIR LEVEL" }, Listed());
            Click("SubscribedListButton");
            Assert.Empty(Listed());

            // Subscribing from the top list downloads the level: it is then listed as subscribed, installed.
            Click("Top10ListButton");
            Click("0_Top10HeaderItem0/SubscribeToggle", 60);
            WorkshopItem item = Assert.Single(WorkshopContentController.GetSubscribedWorkshopUGCList());
            Assert.Equal(theirs, item.publishedFileId);
            Assert.True(item.IsReadyToUse());
            Assert.True(File.Exists(Path.Combine(item.itemPath, "level")));
            Click("SubscribedListButton");
            Assert.Equal(new[] { " 1. THEIR LEVEL" }, Listed());

            // A like is kept: the list opened again shows it cast (and not to be cast twice).
            Click("1_SubscribeItem2/LikeToggle");
            Assert.Equal(1, WorkshopFileController.GetVoteLocalFileLevelData(theirs));
            Click("Top10ListButton");
            Click("SubscribedListButton");
            GameObject like = GOManager.GetChildByName(EngineLoop.AllObjects.First(o => o.activeInHierarchy && o.name == "1_SubscribeItem2"), "LikeToggle");
            Assert.True(like.GetComponent<UIToggle>().value);
            Assert.False(like.GetComponent<Collider>().enabled);

            // Unsubscribing takes it off the subscribed list.
            Click("1_SubscribeItem2/SubscribeToggle", 60);
            Assert.Empty(WorkshopContentController.GetSubscribedWorkshopUGCList());
            Assert.Empty(Listed());
        }

        // Play on a level not installed yet subscribes to it, waits for the download, then starts
        // the game screen on that level with its objects; the browser's Back menu goes with the browser.
        [Fact]
        public void PlayDownloadsThenLoadsTheChosenLevel()
        {
            PublishedFileId_t theirs = OtherPlayersLevel(200001, "Their level");
            OpenBrowser();
            Assert.False(WorkshopContentController.GetLatestWorkshopUGCList().Single().IsReadyToUse());
            Click("1_SubscribeItem2");
            Click("PlayButton", 120);
            Assert.Contains(WorkshopContentController.GetSubscribedWorkshopUGCList(), e => e.publishedFileId == theirs);
            Assert.True(GameController.Instance.playWorkshopLevel);
            Assert.True(Gui.GameScrn.IsShow());
            Assert.Equal(LevelManager.Levels.CustomLevel, LevelManager.Level);
            Assert.Equal((int)(ulong)theirs, SaveGameController.Instance.GetSaveGameData().CurrentLevelNum);
            UObjectSpawnerData speaker = Assert.Single(LevelManager.LastLoadedData.UobjSpawnerList);
            Assert.Equal("Speaker", speaker.Pathes[0]);
            UObjectBase placed = Assert.Single(UObjectsController.GetList());
            Assert.Equal("Speaker", placed.name);
            Assert.Equal(new Vector2(1f, 2f), (Vector2)placed.transform.position);
            Assert.DoesNotContain(EngineLoop.AllObjects, o => o.activeInHierarchy && o.name == "WorkshopScreenMenu(Clone)");
        }

        // Edit opens the level in the editor; only its owner keeps the workshop entry (saving then
        // updates it), anyone else edits a copy that would be published as a new entry.
        [Fact]
        public void EditKeepsTheWorkshopEntryOnlyForItsOwner()
        {
            PublishedFileId_t mine = OtherPlayersLevel(200002, "My level", SteamUser.GetSteamID().m_SteamID);
            PublishedFileId_t theirs = OtherPlayersLevel(200001, "Their level");
            OpenBrowser();
            Click("Top10ListButton");
            Assert.Equal(new[] { " 1. MY LEVEL", " 2. THEIR LEVEL" }, Listed());
            Click("0_Top10HeaderItem1");
            Click("EditButton", 120);
            Assert.Equal("Workshop", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal(0f, Assets.Scripts.View.Interface.ShadowNgui.ShadowNguiController.GetRoot().GetComponent<UIPanel>().alpha);
            Assert.Equal(0UL, (ulong)WorkshopController.Instance.workshopUGCData.publishedFileId);
            Assert.True(WorkshopController.Instance.workshopUGCData.isNew);
            Assert.Equal("Speaker", Assert.Single(WorkshopController.GetItemsList()).Clip.name);

            WorkshopController.QuitWorkshop(true, BrisaZoMainMenu.BrisaZoAction.OpenWorkshopMainScreen);
            EngineLoop.RunFrames(150);
            Click("Top10ListButton");
            Click("0_Top10HeaderItem0");
            Click("EditButton", 120);
            Assert.Equal("Workshop", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal(mine, WorkshopController.Instance.workshopUGCData.publishedFileId);
        }

        // Create opens the editor on the shipped basic level: no items, tied to no workshop entry.
        [Fact]
        public void CreateOpensTheEditorOnALevelWithNoItems()
        {
            OpenBrowser();
            Click("CreateButton", 60);
            Assert.Equal("Workshop", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Empty(WorkshopController.GetItemsList());
            Assert.True(WorkshopController.Instance.workshopUGCData.isNew);
            Assert.Equal(0UL, (ulong)WorkshopController.Instance.workshopUGCData.publishedFileId);
            Assert.Equal(LevelManager.Levels.BasicWorkshop, BrisazoWorkshop.Level);
        }

        // After a workshop level is won the rate window asks for a vote (nothing in the game's code
        // left here opens it: the test does what the win would, the save one level on), then the
        // next-play window offers the newest level not yet played.
        [Fact]
        public void RateWindowVotesThenPlayNextStartsTheNewestLevel()
        {
            PublishedFileId_t theirs = OtherPlayersLevel(200001, "Their level");
            PublishedFileId_t next = OtherPlayersLevel(200003, "Next level");
            OpenBrowser();
            Assert.Equal(new[] { " 1. NEXT LEVEL", " 2. THEIR LEVEL" }, Listed());
            Click("1_SubscribeItem3");
            Click("PlayButton", 120);

            SaveGameController.Instance.GetSaveGameData().CurrentLevelNum += 1;
            Gui.WinRateWindow.ShowWindow();
            EngineLoop.RunFrames(30);
            Assert.Equal("THEIR LEVEL", EngineLoop.AllObjects.First(o => o.activeInHierarchy && PathOf(o.transform).StartsWith("WinRateWindow") && o.name == "TitleLabel").GetComponent<UILabel>().text);
            Click("UpVoteButton");
            Assert.Equal(1, WorkshopFileController.GetVoteLocalFileLevelData(theirs));
            Assert.True(WorkshopFileController.IsCompletedLevelLocalFileLevelData(theirs));
            Assert.DoesNotContain(WorkshopContentController.GetLatestWorkshopUGCList(), e => e.publishedFileId == theirs);

            Assert.Equal("NEXT LEVEL", EngineLoop.AllObjects.First(o => o.activeInHierarchy && PathOf(o.transform).StartsWith("WinPlayNextWindow") && o.name == "TitleLabel").GetComponent<UILabel>().text);
            Click("PlayNextButton", 120);
            Assert.Contains(WorkshopContentController.GetSubscribedWorkshopUGCList(), e => e.publishedFileId == next);
            Assert.Equal((int)(ulong)next, SaveGameController.Instance.GetSaveGameData().CurrentLevelNum);
            Assert.True(File.Exists(Path.Combine(GameController.Instance.workshopLevelPath, "level")));
        }

        // A won level that is no subscribed workshop item (level number 0) has nothing to rate: the
        // next-play window opens in the rate window's place.
        [Fact]
        public void RateWindowForALevelNotSubscribedGoesOnToPlayNext()
        {
            OtherPlayersLevel(200003, "Next level");
            OpenBrowser();
            SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = 0;
            Gui.WinRateWindow.ShowWindow();
            EngineLoop.RunFrames(30);
            Assert.Equal("NEXT LEVEL", EngineLoop.AllObjects.First(o => o.activeInHierarchy && PathOf(o.transform).StartsWith("WinPlayNextWindow") && o.name == "TitleLabel").GetComponent<UILabel>().text);
        }

        // Unsubscribing from the subscribed list while the top list was never opened takes the
        // level off the list.
        [Fact]
        public void UnsubscribingBeforeTheTopListWasOpenedTakesTheLevelOffTheList()
        {
            OtherPlayersLevel(200001, "Their level");
            OpenBrowser();
            Click("1_SubscribeItem2/SubscribeToggle", 60);
            Click("SubscribedListButton");
            Assert.Equal(new[] { " 1. THEIR LEVEL" }, Listed());
            Click("1_SubscribeItem2/SubscribeToggle", 60);
            Assert.Empty(WorkshopContentController.GetSubscribedWorkshopUGCList());
            Assert.Empty(Listed());
        }

        static bool Shown(Assets.Scripts.Workshop.Windows.WindowBase w)
        {
            var phase = w.GetViewPhase();
            return phase == Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Showed || phase == Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.ShowIn;
        }

        // Escape opens the exit menu of a level never published (and closes it again); publishing
        // a level with no items shows the warning instead of the publish dialog, and once an item is
        // placed the publish dialog; Quit goes back to the browser.
        [Fact]
        public void ExitMenuWarnsOfALevelWithNoItemsThenQuitsToTheBrowser()
        {
            OpenBrowser();
            Click("CreateButton", 60);
            WindowsController w = WindowsController.Instance;
            Key(KeyCode.Escape);
            EngineLoop.RunFrames(30);
            Assert.True(Shown(w.ExitWindowLocal));
            Key(KeyCode.Escape);
            EngineLoop.RunFrames(30);
            Assert.False(Shown(w.ExitWindowLocal));

            Key(KeyCode.Escape);
            EngineLoop.RunFrames(30);
            Click("PublishButton");
            Assert.True(Shown(w.WarningWindow));
            Assert.Equal(1, w.WarningWindow.MessageCount());
            Assert.False(Shown(w.SavePublishWindow));

            Key(KeyCode.Escape);
            EngineLoop.RunFrames(30);
            ObjectTool("Speaker", UObjectBase.ObjectAiTypeE.Speaker, WorkshopSelectorObject.TypeGroupE.Equipment);
            Place("Speaker", 640f, 360f);
            Key(KeyCode.Escape);
            EngineLoop.RunFrames(30);
            Click("PublishButton");
            Assert.Equal(0, w.WarningWindow.MessageCount());
            Assert.True(Shown(w.SavePublishWindow));

            Click("QuitButton", 150);
            Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(Gui.WorkshopMainScrn.IsShow());
        }

        // A background tool changes the level's stage: the editor keeps the level (saved aside)
        // and opens again on the new background with the same items.
        [Fact]
        public void BackgroundToolReopensTheEditorOnTheNewStageWithTheSameItems()
        {
            OpenBrowser();
            Click("CreateButton", 60);
            ObjectTool("Speaker", UObjectBase.ObjectAiTypeE.Speaker, WorkshopSelectorObject.TypeGroupE.Equipment);
            Place("Speaker", 640f, 360f);
            GameObject content = ToolContent("Open air", WorkshopSelectorObject.TypeGroupE.Background);
            content.AddComponent<WorkshopBackgroundMono>().LevelTid = LevelManager.Levels.OpenAirWorkshop;
            Assert.Equal(ScrollItemBase.ItemTypeE.BackgroundItem, AddTool(content).GetItemType());

            Tool("Open air").Clip.SendMessage("OnClick");
            EngineLoop.RunFrames(60);
            Assert.Equal(LevelManager.Levels.OpenAirWorkshop, BrisazoWorkshop.Level);
            Assert.Equal(LevelManager.Levels.OpenAirWorkshop, LevelManager.Level);
            Assert.Equal("Speaker", Assert.Single(WorkshopController.GetItemsList()).Clip.name);
        }

        // Play on the launcher runs the level as a party in the editor itself (the editor has no
        // party windows), then the launcher's Menu goes back: the level comes back as it was saved
        // at the start, with the layer shown as it was left. The launcher stays for a second play
        // test, from which its Play button (then EDITOR) goes back.
        [Fact]
        public void PlayTestRunsTheLevelThenMenuGoesBackToTheEditor()
        {
            StartScene("Workshop", 5);
            ObjectTool("Speaker", UObjectBase.ObjectAiTypeE.Speaker, WorkshopSelectorObject.TypeGroupE.Equipment);
            ObjectTool("Sofa", UObjectBase.ObjectAiTypeE.Decor, WorkshopSelectorObject.TypeGroupE.Decor);
            Vector3 at = Place("Speaker", 640f, 360f).Clip.transform.position;
            Place("Sofa", 540f, 460f);
            Assets.Scripts.Workshop.Windows.LayersController.SetLayerVisibility(Assets.Scripts.Workshop.Windows.LayersController.LayerE.Furniture, false);

            Click("Launcher/DragContent/Play", 40);
            Assert.True(GameController.Instance.IsWorkshopPlayMode);
            Assert.False(GameController.Instance.IsWorkshop);
            Assert.True(WorkshopLevelLauncher.Instance.isPlayMode);
            Assert.False(WorkshopInputController.GetInputAccessMouse());
            Assert.Equal(2, WorkshopController.GetItemsList().Count);
            Assert.True(File.Exists(Path.Combine(WorkshopFileController.Instance.workshopFilesDataPath, "temp", "level")));

            // Moved while playing: the move is not kept.
            WorkshopController.GetItemsList().First(e => e.Clip.name == "Speaker").Clip.transform.position += new Vector3(3f, 0f, 0f);
            Click("Launcher/DragContent/Menu");
            Assert.False(GameController.Instance.IsWorkshopPlayMode);
            Assert.True(GameController.Instance.IsWorkshop);
            Assert.False(WorkshopLevelLauncher.Instance.isPlayMode);
            Assert.True(Shown(WindowsController.Instance.ExitWindowLocal));
            WorkshopEditItem speaker = WorkshopController.GetItemsList().Single(e => e.Clip.name == "Speaker");
            Assert.Equal((Vector2)at, (Vector2)speaker.Clip.transform.position);
            Assert.True(speaker.Clip.activeSelf);
            Assert.False(WorkshopController.GetItemsList().Single(e => e.Clip.name == "Sofa").Clip.activeSelf);

            Click("ExitWindowLocal(Clone)/DragContent/BackButton");
            Click("Launcher/DragContent/Play", 120);
            Assert.True(WorkshopLevelLauncher.Instance.isPlayMode);
            Assert.True(GameController.Instance.IsWorkshopPlayMode);
            Click("Launcher/DragContent/Play", 120);
            Assert.False(WorkshopLevelLauncher.Instance.isPlayMode);
            Assert.True(GameController.Instance.IsWorkshop);
            Assert.Equal(1f, Find("Launcher").GetComponent<UIPanel>().alpha);
        }

        // A drag in construct mode: pressed at one screen point, released at another.
        static void Drag(float x0, float y0, float x1, float y1)
        {
            Input.mousePosition = new Vector3(x0, y0, 0f);
            EngineLoop.RunFrames(2);
            Input.SetMouseButton(0, true);
            EngineLoop.RunFrame();
            Input.mousePosition = new Vector3(x1, y1, 0f);
            EngineLoop.RunFrame();
            Input.SetMouseButton(0, false);
            EngineLoop.RunFrames(2);
        }

        static Vector2 World(float x, float y) { return Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0f)); }

        // A wall tool's content holds the wall constructor; its two piece spawners (the horizontal
        // and the vertical piece prefab) sit beside the content, not in it.
        static SpawnerObject WallPiece(GameObject clip, string name)
        {
            var piece = Child(clip, name).AddComponent<SpawnerObject>();
            piece.Pathes = new[] { name };
            piece.AiType = UObjectBase.ObjectAiTypeE.ConstructionWall;
            piece.SpawnArea = Vector2.zero;
            return piece;
        }

        [Fact]
        public void WallAndFloorToolsLayTheDraggedPieceUntilRightClick()
        {
            StartScene("Workshop", 5);
            GameObject content = ToolContent("Brick wall", WorkshopSelectorObject.TypeGroupE.Walls);
            var wall = content.AddComponent<Assets.Scripts.Workshop.WallsManager.WallItemConstructor>();
            wall.Horizotnal = WallPiece(content.transform.parent.gameObject, "WallH");
            wall.Vertical = WallPiece(content.transform.parent.gameObject, "WallV");
            wall.WallData.Dimmensions = new Vector2(0.25f, 0.5f);
            Assert.Equal(ScrollItemBase.ItemTypeE.WallItem, AddTool(content).GetItemType());
            ObjectTool("Parquet", UObjectBase.ObjectAiTypeE.ConstructionFloor, WorkshopSelectorObject.TypeGroupE.Floor);

            // Wider than high: a wall along x as long as the drag, as thick as the sample.
            Tool("Brick wall").Clip.SendMessage("OnClick");
            Drag(400f, 300f, 800f, 340f);
            WorkshopEditItem h = Assert.Single(WorkshopController.GetItemsList());
            Assert.Equal("WallH", h.Clip.name);
            Assert.Equal(ScrollItemBase.ItemTypeE.WallItem, h.GetData().ItemType);
            Assert.Equal(World(400f, 300f), (Vector2)h.Clip.transform.position);
            UObjectContructorData built = h.GetData().UobjRef.GetSpawnerData().ConstuctData;
            Assert.Equal(new Vector2(World(800f, 0f).x - World(400f, 0f).x, 0.5f), built.Dimensions);
            Assert.Equal(Assets.Scripts.Workshop.WallsManager.WallItemData.DirectionE.Right, built.WallDirection);

            // Higher than wide, downwards: a Down wall from the vertical piece, starting at the lower end.
            Drag(400f, 300f, 420f, 100f);
            WorkshopEditItem v = WorkshopController.GetItemsList().Last();
            Assert.Equal("WallV", v.Clip.name);
            Assert.Equal(new Vector2(World(400f, 0f).x, World(0f, 100f).y), (Vector2)v.Clip.transform.position);
            built = v.GetData().UobjRef.GetSpawnerData().ConstuctData;
            Assert.Equal(Assets.Scripts.Workshop.WallsManager.WallItemData.DirectionE.Down, built.WallDirection);
            Assert.Equal(new Vector2(0.25f, World(0f, 300f).y - World(0f, 100f).y), built.Dimensions);

            // The floor tool covers the dragged rectangle, whichever way it is dragged.
            Tool("Parquet").Clip.SendMessage("OnClick");
            Drag(700f, 500f, 500f, 400f);
            WorkshopEditItem floor = WorkshopController.GetItemsList().Last();
            Assert.Equal(ScrollItemBase.ItemTypeE.FloorItem, floor.GetData().ItemType);
            Assert.False(floor.GetData().IsDragged);
            Assert.Equal(World(500f, 400f), (Vector2)floor.Clip.transform.position);
            Assert.Equal(World(700f, 500f) - World(500f, 400f), floor.GetData().UobjRef.GetSpawnerData().ConstuctData.Dimensions);

            // A right click leaves the mode: a drag then lays nothing.
            Input.SetMouseButton(1, true);
            EngineLoop.RunFrame();
            Input.SetMouseButton(1, false);
            Drag(100f, 100f, 300f, 200f);
            Assert.Equal(3, WorkshopController.GetItemsList().Count);
        }

        // A layer toggle clicked as NGUI does in the prefab: the toggle flips, then the button's
        // handler reads it.
        static void Toggle(string path)
        {
            GameObject go = EngineLoop.AllObjects.First(o => o.activeInHierarchy && ("/" + PathOf(o.transform)).EndsWith("/" + path));
            go.GetComponent<UIToggle>().value = !go.GetComponent<UIToggle>().value;
            EventDelegate.Execute(go.GetComponent<UIButton>().onClick);
            EngineLoop.RunFrames(2);
        }

        static void ClickAt(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0f);
            EngineLoop.RunFrames(2);
            Input.SetMouseButton(0, true);
            EngineLoop.RunFrame();
            Input.SetMouseButton(0, false);
            EngineLoop.RunFrames(2);
        }

        // The palette's Layers button opens the layers window; a hidden layer's items leave the
        // scene, a locked layer's items stay but a click no longer selects them.
        [Fact]
        public void LayersHideAndLockTheirItems()
        {
            StartScene("Workshop", 5);
            ObjectTool("Speaker", UObjectBase.ObjectAiTypeE.Speaker, WorkshopSelectorObject.TypeGroupE.Equipment);
            ObjectTool("Sofa", UObjectBase.ObjectAiTypeE.Decor, WorkshopSelectorObject.TypeGroupE.Decor);
            WorkshopEditItem speaker = Place("Speaker", 740f, 360f);
            WorkshopEditItem sofa = Place("Sofa", 440f, 260f);
            Click("LayersButton");
            Assert.True(Shown(WindowsController.Instance.LayerWindow));
            foreach (string layer in new[] { "Walls", "Nodes", "People", "Furniture", "Traps" })
                GOManager.GetChildByName(EngineLoop.AllObjects.First(o => o.name == "ButtonsPanel"), layer + "/Show").GetComponent<UIToggle>().value = true;

            Toggle("Furniture/Show");
            Assert.False(sofa.Clip.activeSelf);
            Assert.True(speaker.Clip.activeSelf);
            Toggle("Furniture/Show");
            Assert.True(sofa.Clip.activeSelf);

            Toggle("Furniture/Lock");
            ClickAt(440f, 260f);
            Assert.False(sofa.GetData().IsSelected);
            ClickAt(740f, 360f);
            Assert.True(speaker.GetData().IsSelected);
            Toggle("Furniture/Lock");
            ClickAt(440f, 260f);
            Assert.True(sofa.GetData().IsSelected);
        }

        static GameObject Find(string path)
        {
            return EngineLoop.AllObjects.First(o => o.activeInHierarchy && ("/" + PathOf(o.transform)).EndsWith("/" + path));
        }

        // A track is a named path through the selected waypoints: saved in the track creator it is
        // listed there and in the track selector (same id), added from the selector to the
        // character's list, kept with the level, and a deleted waypoint leaves every track.
        [Fact]
        public void TracksAreMadeFromSelectedWaypointsAndFollowTheirDeletion()
        {
            StartScene("Workshop", 5);
            GameObject content = ToolContent("Waypoint", WorkshopSelectorObject.TypeGroupE.Nodes);
            SpawnerTarget target = content.AddComponent<SpawnerTarget>();
            target.NameType = "Node";
            Assert.Equal(ScrollItemBase.ItemTypeE.NodeItem, AddTool(content).GetItemType());
            WorkshopEditItem first = Place("Waypoint", 400f, 300f);
            WorkshopEditItem second = Place("Waypoint", 600f, 300f);
            Assert.Equal(new[] { "Node", "Node 2" }, new[] { first.GetData().TargetMonoRef.name, second.GetData().TargetMonoRef.name });

            first.SetSelected(true);
            second.SetSelected(true);
            Find("TrackCreatorWindow(Clone)/DragContent/Input").GetComponent<UIInput>().value = "Loop";
            Click("TrackCreatorWindow(Clone)/DragContent/SaveButton");
            WorkshopTrackData loop = Assert.Single(TrackController.GetTrackList());
            Assert.Equal("Loop", loop.Name);
            Assert.Equal(new[] { "Node", "Node 2" }, loop.GetNodesNameList());
            Assert.Equal(new[] { "Loop" }, WindowsController.Instance.TrackCreatorWindow.GetScrollTrackList().Select(e => e.GetName()));
            Assert.Contains(WindowsController.Instance.TrackSelectorWindow.GetScrollTrackList(), e => e.GetName() == "Loop" && e.Id == loop.Id);
            // The same name again is refused with a warning.
            Find("TrackCreatorWindow(Clone)/DragContent/Input").GetComponent<UIInput>().value = "Loop";
            Click("TrackCreatorWindow(Clone)/DragContent/SaveButton");
            Assert.Single(TrackController.GetTrackList());
            Assert.Equal(1, WindowsController.Instance.WarningWindow.MessageCount());

            Click("TrackSelectorWindow(Clone)/DragContent/Grid/" + loop.Id + "/AddButton");
            Assert.Equal(new[] { "Loop" }, EngineLoop.AllObjects.Where(o => o.activeInHierarchy && PathOf(o.transform).Contains("TrackCharacterWindow(Clone)/DragContent/Grid/") && o.transform.parent.name == "Grid").Select(o => o.name));

            // Deleting a waypoint takes it out of the track.
            Select(second);
            Key(KeyCode.Delete);
            Assert.Equal(new[] { "Node" }, TrackController.GetTrack(loop.Id).GetNodesNameList());

            // The level keeps its track: opened again, both windows list it.
            WorkshopFileController.Save("Tracks", "");
            string folder = Path.Combine(WorkshopFileController.Instance.workshopFilesDataPath, WorkshopController.Instance.workshopUGCData.path);
            WorkshopController.QuitWorkshop(false);
            BrisazoWorkshop.workshopLevelPath = folder;
            StartScene("Workshop", 5);
            Assert.Equal(new[] { "Node" }, Assert.Single(TrackController.GetTrackList()).GetNodesNameList());
            Assert.Equal(new[] { "Loop" }, WindowsController.Instance.TrackCreatorWindow.GetScrollTrackList().Select(e => e.GetName()));
            Assert.Contains(WindowsController.Instance.TrackSelectorWindow.GetScrollTrackList(), e => e.GetName() == "Loop");

            // The track's remove button deletes it everywhere.
            Click("TrackCreatorWindow(Clone)/DragContent/Tracks/Scroll View/Grid/" + loop.Id + "/RemoveButton");
            Assert.Empty(TrackController.GetTrackList());
            Assert.Empty(WindowsController.Instance.TrackCreatorWindow.GetScrollTrackList());
            Assert.DoesNotContain(WindowsController.Instance.TrackSelectorWindow.GetScrollTrackList(), e => e.GetName() == "Loop");
            WorkshopController.QuitWorkshop(false);
        }

        // The furniture tab's All lists the tools of each of its groups (here Decor and Equipment).
        [Fact]
        public void FurnitureAllTabListsTheToolsOfEveryGroup()
        {
            StartScene("Workshop", 5);
            ScrollItemBase speakerTool = ObjectTool("Speaker", UObjectBase.ObjectAiTypeE.Speaker, WorkshopSelectorObject.TypeGroupE.Equipment);
            ScrollItemBase sofaTool = ObjectTool("Sofa", UObjectBase.ObjectAiTypeE.Decor, WorkshopSelectorObject.TypeGroupE.Decor);
            Click("ConstructionButton", 2);
            Click("FurnitureButton", 2);
            Assert.Equal("CacheContainer", speakerTool.Clip.transform.parent.name);
            Click("FurnitureGroup/All", 2);
            GameObject grid = sofaTool.Clip.transform.parent.gameObject;
            Assert.Equal("Scroll View", grid.name);
            Assert.Same(grid, speakerTool.Clip.transform.parent.gameObject);
            WorkshopController.QuitWorkshop(false);
        }

        // The palette's search box keeps only the tools whose name holds the text, its clear
        // button brings back the tab (the furniture tab opens on Decor); an item is dragged by
        // the mouse; Ctrl+C, Ctrl+V makes a copy (flipped as its original) that follows the mouse
        // until a click drops it.
        [Fact]
        public void SearchFindsTheToolThenAnItemIsDraggedAndCopied()
        {
            StartScene("Workshop", 5);
            ScrollItemBase speakerTool = ObjectTool("Speaker", UObjectBase.ObjectAiTypeE.Speaker, WorkshopSelectorObject.TypeGroupE.Decor);
            ScrollItemBase sofaTool = ObjectTool("Sofa", UObjectBase.ObjectAiTypeE.Decor, WorkshopSelectorObject.TypeGroupE.Decor);
            Click("ConstructionButton", 2);
            Click("FurnitureButton", 2);
            GameObject grid = speakerTool.Clip.transform.parent.gameObject;
            Assert.Same(grid, sofaTool.Clip.transform.parent.gameObject);
            Find("SearhInput").GetComponent<UIInput>().value = "SPEA";
            Assert.Same(grid, speakerTool.Clip.transform.parent.gameObject);
            Assert.Equal("CacheContainer", sofaTool.Clip.transform.parent.name);
            Click("ClearFilerButton", 2);
            Assert.Equal("", Find("SearhInput").GetComponent<UIInput>().value);
            Assert.Same(grid, sofaTool.Clip.transform.parent.gameObject);

            // Pressed on the item, moved (the drag starts), moved on, released: it lands as far as the mouse went.
            WorkshopEditItem speaker = Place("Speaker", 640f, 360f);
            Input.SetMouseButton(0, true);
            EngineLoop.RunFrame();
            Input.mousePosition = new Vector3(660f, 360f, 0f);
            EngineLoop.RunFrame();
            Assert.True(speaker.GetData().IsDragged);
            Input.mousePosition = new Vector3(840f, 460f, 0f);
            EngineLoop.RunFrame();
            Input.SetMouseButton(0, false);
            EngineLoop.RunFrames(2);
            Assert.False(speaker.GetData().IsDragged);
            Assert.Equal(World(820f, 460f), (Vector2)speaker.Clip.transform.position);

            Select(speaker);
            Key(KeyCode.Space);
            Input.SetKey(KeyCode.LeftControl, true);
            Key(KeyCode.C);
            Key(KeyCode.V);
            Input.SetKey(KeyCode.LeftControl, false);
            WorkshopEditItem copy = WorkshopController.GetItemsList().Last();
            Assert.NotSame(speaker, copy);
            Assert.True(copy.GetData().IsDragged);
            ClickAt(400f, 200f);
            Assert.Equal(2, WorkshopController.GetItemsList().Count);
            Assert.False(copy.GetData().IsDragged);
            Assert.Equal("Speaker", copy.Clip.name);
            Assert.True(copy.GetData().UobjRef.GetSpawnerData().IsFlipped);
            Assert.Equal(World(400f, 200f), (Vector2)copy.Clip.transform.position);
            Assert.Equal(World(820f, 460f), (Vector2)speaker.Clip.transform.position);
            WorkshopController.QuitWorkshop(false);
        }
}
}
