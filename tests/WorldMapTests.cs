using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.WinScreenWindow;
using Assets.Scripts.Workshop;
using Assets.Scripts.WorldMap;
using Holoville.HOTween;
using UnityEngine;
using Xunit;
using Achievements = Assets.Scripts.Controllers.Game.AchievementController.AchievementController;

namespace Game.Tests
{
    // The world map (WorldMapRes) reached from a new game, its venues, party planning and calendar.
    public class WorldMapTests : EngineTest
    {
        public WorldMapTests()
        {
            // A fresh start of the player: no frame tasks and no fade left from an earlier test.
            FrameCreator.CleanNormal();
            FrameCreator.CleanFixed();
            FrameCreator.CleanLateUpdate();
            Assets.Scripts.View.Interface.ShadowNgui.ShadowNguiController.Instance.Destruct();
        }

        static GameObject Find(string path)
        {
            string[] p = path.Split('/');
            GameObject go = EngineLoop.AllObjects.First(o => o.name == p[0] && o.transform.parent == null);
            for (int i = 1; i < p.Length; i++) go = GOManager.GetChildByName(go, p[i]);
            return go;
        }

        static void Click(string path, int frames = 2)
        {
            Find(path).SendMessage("OnClick");
            EngineLoop.RunFrames(frames);
        }

        static void Key(KeyCode key)
        {
            Input.SetKey(key, true);
            EngineLoop.RunFrame();
            Input.SetKey(key, false);
            EngineLoop.RunFrame();
        }

        static GameObject Child(GameObject parent, string name, Vector3 pos)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            go.transform.position = pos;
            return go;
        }

        // The map's scene objects (blank but for what follows) with, as the WorldMapRes scene holds
        // them, a venue marker, its zone and its arrival point for each room of the Room table.
        static void BuildMapScene()
        {
            GameObject map = GOManager.GetChildByName(GameObject.FindGameObjectWithTag("WorldMap"), "Map");
            GameObject icons = GOManager.GetChildByName(map, "IconPosContainer");
            GameObject zones = GOManager.GetChildByName(map, "MapZones");
            foreach (RoomData room in PartyData.GetRoomsData())
            {
                var pos = new Vector3(room.id * 100, 0, 0);
                var marker = Child(icons, "Icon" + room.id, pos).AddComponent<PartyIconType>();
                marker.Room = (ThemeSelectionWindow.RoomTypeE)room.id;
                marker.Zone = Child(zones, "Zone" + room.id, pos);
                marker.Zone.AddComponent<tk2dSprite>();
                marker.Zone.AddComponent<MeshRenderer>();
                marker.Zone.layer = 13;
                var outline = new Mesh { vertices = new[] {
                    new Vector3(-40, -40, 0), new Vector3(40, -40, 0), new Vector3(40, 40, 0), new Vector3(-40, 40, 0) } };
                outline.RecalculateBounds();
                marker.Zone.AddComponent<MeshCollider>().sharedMesh = outline;
                marker.ArrivedPoint = Child(map, "Arrived" + room.id, pos);
            }
            // Road points: P0 - P1 - P2 along y 0, and a long way round from P0 over P3 to P2.
            GameObject paths = GOManager.GetChildByName(map, "PathContainer");
            var p = new PathRelationMap[4];
            Vector3[] at = { new Vector3(0, 0, 0), new Vector3(100, 0, 0), new Vector3(200, 0, 0), new Vector3(100, 300, 0) };
            for (int i = 0; i < 4; i++) p[i] = Child(paths, "P" + i, at[i]).AddComponent<PathRelationMap>();
            p[0].points.Add(p[1].gameObject);
            p[1].points.Add(p[2].gameObject);
            p[0].points.Add(p[3].gameObject);
            p[3].points.Add(p[2].gameObject);
        }

        // From the main menu, a new game in slot 1 as its slot menu makes one
        // (SavegameSlotsMenu.NewGameAction), then the world map scene.
        static void NewGameToMap(int cash = 0)
        {
            EngineLoop.SceneBuilder = s => { if (s == "WorldMapRes") BuildMapScene(); Program.BuildScene(s); };
            StartScene("MainMenu", 10);
            if (Achievements.Instance == null) new GameObject("AchievementController").AddComponent<Achievements>();
            PlayerDataController.NewGame(1);
            StartItemController.Instance.RegisterStartItems();
            MapInflectorController.Instance.PreloadMode = MapInflectorController.PreloadModeE.OnlyCreateNew;
            PartyData.WinScreenData = null;
            HOTween.Kill();
            WindowsController.DestroyAllWindows();
            UnityEngine.SceneManagement.SceneManager.LoadScene("WorldMapRes");
            EngineLoop.RunFrames(10);
            Assert.Equal("WorldMapRes", EngineLoop.LoadedScene);
            PlayerDataController.ChangeCashCnt(cash);
        }

        static ThemeSelectionWindow Window { get { return WindowsController.Instance.ThemeSelectionWindow; } }

        static string Label(string path) { return Find(path).GetComponent<UILabel>().text; }

        const string Bottom = "NguiRoot/ThemeSelectionWindow(Clone)/DragContent/GroupBottom/";
        const string PopUp = "NguiRoot/PartyPopUp(Clone)/DragContent/";
        const string Commands = "NguiRoot/CalendarWindow(Clone)/DragContent/Commands/";

        static void Next() { Click(Bottom + "StartButton", 60); }

        static bool NextEnabled() { return Find(Bottom + "StartButton").GetComponent<UIButton>().isEnabled; }

        [Fact]
        public void PickingAVenueShowsItsPopUpZoomsInAndOpensPlanningOnItsRoom()
        {
            NewGameToMap();
            // The open venues are the rooms of level 0: CountryHouse and HouseForRent.
            Assert.True(Find("NguiRoot/WorldMapNGUI/room_countryhouse").activeInHierarchy);
            Key(KeyCode.RightArrow);
            EngineLoop.RunFrames(5);
            Assert.Equal("HOUSEFORRENT", Label(PopUp + "TitleLable"));
            Assert.Equal("150", Label(PopUp + "RoomNameLabel/Anchor/CostLable"));
            Assert.Equal("100", Label(PopUp + "CapacityNameLabel/Anchor/CapacityLable"));

            float fov = GameObject.FindGameObjectWithTag("tk2dCamera").GetComponent<tk2dCamera>().CameraSettings.fieldOfView;
            Click("NguiRoot/WorldMapNGUI/room_countryhouse", 60);
            Assert.Equal(fov - 10, GameObject.FindGameObjectWithTag("tk2dCamera").GetComponent<tk2dCamera>().CameraSettings.fieldOfView, 1);
            Assert.Equal(ThemeSelectionWindow.StepTypeE.Room, Window.GetCurrentStep());
            Assert.Equal(ThemeSelectionWindow.RoomTypeE.CountryHouse, Window.CurrentRoomType);
            Assert.Equal("COUNTRYHOUSE", Label("NguiRoot/ThemeSelectionWindow(Clone)/DragContent/LabelTitle"));
            Assert.Equal("100$", Label(Bottom + "RentLabel/RentValue"));
            // Planning pauses the calendar.
            Assert.True(Find(Commands + "PauseButton").GetComponent<UIToggle>().value);
        }

        [Fact]
        public void PlanningAPartyRoomThemePersonMarketingStartsItInThePartyRoom()
        {
            NewGameToMap(1000);
            Click("NguiRoot/WorldMapNGUI/room_countryhouse", 60);
            Next();
            Assert.Equal(ThemeSelectionWindow.StepTypeE.Theme, Window.GetCurrentStep());
            Assert.False(NextEnabled());
            Window.GetThemeChoose().ActivateOnClickTheme();
            ThemeSelectionWindow.ThemeTypeE theme = Window.CurrentThemeType;
            Assert.Contains((int)theme, PlayerDataController.GetPlayerData().GetAvailThemes());
            Assert.True(NextEnabled());
            Next();
            Assert.Equal(ThemeSelectionWindow.StepTypeE.Person, Window.GetCurrentStep());
            Next();
            Assert.Equal(ThemeSelectionWindow.StepTypeE.Marketing, Window.GetCurrentStep());
            // A theme never played in this room has an unknown compatibility.
            Assert.Equal("???", PartyData.ParseCompatibility(theme, ThemeSelectionWindow.RoomTypeE.CountryHouse).textValue);

            Next();
            Assert.Equal("Workshop1", EngineLoop.LoadedScene);
            WinScreenData win = PartyData.WinScreenData;
            Assert.Equal(ThemeSelectionWindow.RoomTypeE.CountryHouse, win.RoomType);
            Assert.Equal(theme, win.ThemeType);
            Assert.Equal(100, win.Spent);
            Assert.Equal(new System.DateTime(2017, 1, 1), win.Date);
        }

        // A profitable party played in the CountryHouse with each open theme.
        private static void ProfitablePartiesPlayedInTheCountryHouse()
        {
            foreach (int theme in PlayerDataController.GetPlayerData().GetAvailThemes())
                PlayerDataController.GetPlayerData().GetPrevParties().Add(new WinScreenData
                {
                    RoomType = ThemeSelectionWindow.RoomTypeE.CountryHouse, ThemeType = (ThemeSelectionWindow.ThemeTypeE)theme,
                    RoomId = 1, LocationType = ThemeSelectionWindow.BackgroundTypeE.Home, Profit = 500, Spent = 100,
                });
        }

        [Fact]
        public void AutoPartyRepeatsAProfitablePartyPayingTheRoomAtOnceAndItsIncomeNextDay()
        {
            NewGameToMap(1000);
            ProfitablePartiesPlayedInTheCountryHouse();
            Click("NguiRoot/WorldMapNGUI/room_countryhouse", 60);
            Next();
            GameObject auto = Find("NguiRoot/ThemeSelectionWindow(Clone)/DragContent/AutoParty");
            Assert.False(auto.activeSelf);
            Window.GetThemeChoose().ActivateOnClickTheme();
            Assert.True(auto.activeSelf);
            Assert.Equal("normal", PartyData.ParseCompatibility(Window.CurrentThemeType, ThemeSelectionWindow.RoomTypeE.CountryHouse).textValue);
            auto.transform.Find("Toggle").GetComponent<UIToggle>().value = true;
            Next();
            // The crew comes from the repeated party: the Person step is skipped.
            Assert.Equal(ThemeSelectionWindow.StepTypeE.Marketing, Window.GetCurrentStep());
            Next();
            Assert.Equal("WorldMapRes", EngineLoop.LoadedScene);
            Assert.Equal(1000 + 1 - 100, PlayerDataController.GetCashCnt());
            Assert.True(Find("NguiRoot/WorldMapNGUI/room_countryhouse/Scale/Auto").activeSelf);

            PlayerDataController.GetPlayerData().AddDaysPlayerData(1);
            WorldIconController.Instance.UpdateLockedLocation();
            Assert.Equal(1000 + 1 - 100 + 400, PlayerDataController.GetCashCnt());
            Assert.True(PlayerDataController.GetPlayerData().GetPrevParties().Last().IsAutoParty);
        }

        // Back from Marketing to the Theme step and Next again: the auto party is queued once.
        [Fact]
        public void AutoPartyLeftAndTakenAgainIsQueuedOnce()
        {
            NewGameToMap(1000);
            ProfitablePartiesPlayedInTheCountryHouse();
            Click("NguiRoot/WorldMapNGUI/room_countryhouse", 60);
            Next();
            Window.GetThemeChoose().ActivateOnClickTheme();
            Find("NguiRoot/ThemeSelectionWindow(Clone)/DragContent/AutoParty/Toggle").GetComponent<UIToggle>().value = true;
            Next();
            Click(Bottom + "BackButton", 60);
            Assert.Equal(ThemeSelectionWindow.StepTypeE.Theme, Window.GetCurrentStep());
            Next();
            Assert.Equal(ThemeSelectionWindow.StepTypeE.Marketing, Window.GetCurrentStep());
            Next();
            Assert.Single(PlayerDataController.GetPlayerData().GetAutoPartyList());
        }

        // Enter on the Room step goes on to the Theme step; that press chooses no theme.
        [Fact]
        public void EnterOnTheRoomStepOpensTheThemesWithoutChoosingOne()
        {
            NewGameToMap(1000);
            Click("NguiRoot/WorldMapNGUI/room_countryhouse", 60);
            Assert.True(NextEnabled());
            Key(KeyCode.Return);
            EngineLoop.RunFrames(60);
            Assert.Equal(ThemeSelectionWindow.StepTypeE.Theme, Window.GetCurrentStep());
            Assert.Equal(ThemeSelectionWindow.ThemeTypeE.None, Window.CurrentThemeType);
        }

        [Fact]
        public void CalendarSpeedsPauseAndADayRolloverRechargesTheRooms()
        {
            NewGameToMap();
            PlayerData player = PlayerDataController.GetPlayerData();
            Click(Commands + "PlayButton");
            EngineLoop.RunFrames(50);
            float x1 = player.GetDayProgress();
            Assert.True(x1 > 0f);
            Click(Commands + "X3Button");
            float before = player.GetDayProgress();
            EngineLoop.RunFrames(50);
            Assert.Equal(10f, (player.GetDayProgress() - before) / x1, 0);

            // Pause stops the day.
            Click(Commands + "PauseButton");
            Assert.True(Find(Commands + "PauseButton").GetComponent<UIToggle>().value);
            before = player.GetDayProgress();
            EngineLoop.RunFrames(50);
            Assert.Equal(before, player.GetDayProgress());
            Click(Commands + "X3Button");

            // A room used to exhaustion is locked until a day has passed (its overheat time).
            for (int i = 0; i < 100; i++) WorldIconController.Instance.DecreaseRoomEnegry(1);
            Assert.True(PlayerDataController.Instance.GetChargeData(1).IsOverheat);
            WorldIconController.Instance.UpdateRoomVisualEnergy();
            Click("NguiRoot/WorldMapNGUI/room_countryhouse", 30);
            Assert.NotEqual(Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Showed, Window.GetViewPhase());

            for (int i = 0; i < 200 && player.GetPLayerDateTime().Day == 1; i++) EngineLoop.RunFrame();
            Assert.Equal(new System.DateTime(2017, 1, 2), player.GetPLayerDateTime());
            Assert.False(PlayerDataController.Instance.GetChargeData(1).IsOverheat);
            Assert.Equal(100f, PlayerDataController.Instance.GetChargeData(1).CurrentEnergy);
            Click("NguiRoot/WorldMapNGUI/room_countryhouse", 30);
            Assert.Equal(Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Showed, Window.GetViewPhase());
        }

        // The day's fan loss is drawn by fan count over the grades holding fans, blue ones too.
        [Fact]
        public void ADayRolloverTakesTheFanLossFromTheGradesByTheirCount()
        {
            NewGameToMap();
            PlayerData player = PlayerDataController.GetPlayerData();
            foreach (PeopleGradeE grade in System.Enum.GetValues(typeof(PeopleGradeE)))
                player.RemoveFans(grade, -player.GetFansCnt(grade));
            player.AddFans(PeopleGradeE.Blue, 10000);
            player.AddFans(PeopleGradeE.Common, 20);
            player.AddFans(PeopleGradeE.Yellow, 20);
            player.AddFans(PeopleGradeE.Red, 20);
            Click(Commands + "X3Button");
            for (int i = 0; i < 200 && player.GetPLayerDateTime().Day == 1; i++) EngineLoop.RunFrame();
            Assert.Equal(2, player.GetPLayerDateTime().Day);
            // Three of the four grades are drawn, weighted by count, so blue is all but sure to be one:
            // it loses 2% + 3.
            Assert.Equal(10000 - 203, player.GetFansCnt(PeopleGradeE.Blue));
        }

        // Plays the calendar at x3 up to the day, going on again when something (the tablet) pauses it.
        static void RunToDay(int day)
        {
            PlayerData player = PlayerDataController.GetPlayerData();
            for (int i = 0; i < 3000 && player.GetPLayerDateTime().Day < day; i++)
            {
                if (!Find(Commands + "X3Button").GetComponent<UIToggle>().value) Click(Commands + "X3Button", 1);
                EngineLoop.RunFrame();
            }
            Assert.Equal(day, player.GetPLayerDateTime().Day);
        }

        // The map's own classes find a route between two road points, and the crowd
        // that the calendar spawns on 7 January advances a step a day.
        [Fact]
        public void RouteFoundBetweenTwoMapPointsAndACrowdInflectorAdvancesAStep()
        {
            NewGameToMap();
            GameObject paths = Find("WorldMap/Map/PathContainer");
            var way = PathMapController.Instance.GetWay(GOManager.GetChildByName(paths, "P0"), GOManager.GetChildByName(paths, "P2"));
            Assert.Equal(new[] { "P0", "P1", "P2" }, way.Select(g => g.name));
            // The car drives that road from its place (at P0): 200 long.
            Assert.Equal(200f, WorldIconController.Instance.DriveToPoint(GOManager.GetChildByName(paths, "P2")), 1);

            RunToDay(7);
            MapCrowdInflector crowd = MapInflectorController.GetActiveInflectors().Single();
            Assert.Equal(1, crowd.GetData().CurrStep);
            Assert.Equal(new Vector3(-100, 0, 0), crowd.GetClip().transform.position);
            RunToDay(8);
            Assert.Equal(2, crowd.GetData().CurrStep);
            Assert.Equal(Vector3.zero, crowd.GetClip().transform.position);
            // A step on it stands over the CountryHouse zone: its people are the venue's fans there.
            RunToDay(9);
            Assert.Equal(new Vector3(100, 0, 0), crowd.GetClip().transform.position);
            Find("NguiRoot/WorldMapNGUI/room_countryhouse").SendMessage("OnHover", true);
            EngineLoop.RunFrames(5);
            Assert.True(int.Parse(Label(PopUp + "Peoples/Common/Label")) > 0);
        }

        // The car sent to a venue's arrival point, which is no road point, drives to the road point
        // nearest to it: P0 - P1 - P2 (200 long) for the point beside P2.
        [Fact]
        public void CarSentToAVenueDrivesToTheNearestRoadPoint()
        {
            NewGameToMap();
            GameObject arrived = GOManager.GetChildByName(Find("WorldMap/Map"), "Arrived3");
            Assert.Equal(200f, WorldIconController.Instance.DriveToPoint(arrived), 1);
        }

        [Fact]
        public void ADayEventChangesTheRoomPriceOnItsDay()
        {
            NewGameToMap();
            // 14 February: the Valentine event, room cost x0.8 (DayEvents and DayTriggers tables),
            // also when it comes while a two-day event runs.
            PlayerDataController.GetPlayerData().AddDaysPlayerData(43);
            WindowsController.Instance.CalendarWindow.UpdateShow();
            DayEventsController.Instance._currentDayEvent.Add(new DayEvent { id = 99, dayCount = 2, currentCount = 2, triggers = new DayTrigger[0] });
            PlayerDataController.GetPlayerData().AddDaysPlayerData(1);
            WindowsController.Instance.CalendarWindow.UpdateShow();
            Assert.Equal(80, DayEventsController.ProcessValueByDay(100, DayEventsController.DayEventType.CostRoom));
            Click("NguiRoot/WorldMapNGUI/room_countryhouse", 60);
            Assert.Equal("80$", Label(Bottom + "RentLabel/RentValue"));

            PlayerDataController.GetPlayerData().AddDaysPlayerData(1);
            WindowsController.Instance.CalendarWindow.UpdateShow();
            Assert.Equal(100, DayEventsController.ProcessValueByDay(100, DayEventsController.DayEventType.CostRoom));
        }

        [Fact]
        public void OnlyOpenThemesAndPersonsOfTheDaysColourShowAndTooLittleCashBlocksTheStart()
        {
            NewGameToMap();
            Assert.Equal(1, PlayerDataController.GetCashCnt());
            Click("NguiRoot/WorldMapNGUI/room_countryhouse", 60);
            // The rent is more than the player has: it shows in red.
            Assert.Equal(Color.red, Find(Bottom + "RentLabel/RentValue").GetComponent<UILabel>().color);
            const string choose = "NguiRoot/ThemeSelectionWindow(Clone)/DragContent/GroupChoose/";

            // A new game opens three of the four Common themes; the fourth and the Blue and Yellow
            // ones stay locked: their posters are not shown.
            Next();
            var grid = Find(choose + "ThemeChoose/Horizontal/Scroll View/Grid");
            string[] faces = Enumerable.Range(0, grid.transform.childCount).Select(i => grid.transform.GetChild(i).gameObject)
                .Where(g => g.activeSelf && g.name == "tmTemplate(Clone)")
                .Select(g => g.GetComponent<UIButton>().normalSprite).OrderBy(f => f).ToArray();
            Assert.Equal(PlayerDataController.GetPlayerData().GetAvailThemes().Select(id => PartyData.GetThemeData(id).face).OrderBy(f => f), faces);
            Assert.Equal(3, faces.Length);

            // Persons: the open Common ones show, the Blue Designer (locked) does not.
            Window.GetThemeChoose().ActivateOnClickTheme();
            Next();
            Assert.Equal(ThemeSelectionWindow.StepTypeE.Person, Window.GetCurrentStep());
            var persons = Find(choose + "PersonChoose/Persons/PersonsContainer");
            var shown = Enumerable.Range(0, persons.transform.childCount).Select(i => persons.transform.GetChild(i).gameObject).Where(g => g.activeSelf).ToList();
            Assert.Equal(PlayerDataController.GetPlayerData().GetAvailPerson().Count(id => PartyData.GetPersonData(id).grade == "Common"), shown.Count);
            Assert.True(shown.Count < PartyData.GetPersonDataDic().Count);

            // Hiring a person adds the fee to the rent: more than the cash, the start is blocked.
            Assert.True(NextEnabled());
            GOManager.GetChildByName(shown[0], "Button").SendMessage("OnClick");
            EngineLoop.RunFrames(5);
            Assert.True(CalculationController.PersonsCost > 0);
            Assert.Equal((100 + CalculationController.PersonsCost) + "$", Label(Bottom + "RentLabel/RentValue"));
            Assert.False(NextEnabled());
        }
    }
}
