using System.IO;
using System.Linq;
using App.View;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Core;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // The main menu's jobs, each from the MainMenu scene's start through the buttons the player
    // clicks (the NGUI main menu and its windows, and the title screen's menus behind it).
    public class MainMenuTests : EngineTest
    {
        // The main menu scene as the player starts it: its EnterPoint and its AchievementController object.
        static void StartMainMenu()
        {
            StartScene("MainMenu", 30);
            new GameObject("AchievementController").AddComponent<AchievementController>();
        }

        static WindowsController W { get { return WindowsController.Instance; } }

        // The object at the end of a name path under root, e.g. "Language/MainButton"; each name is
        // the nearest descendant (breadth first) of that name.
        static GameObject Child(GameObject root, string path)
        {
            Transform t = root.transform;
            foreach (string name in path.Split('/'))
            {
                var level = new System.Collections.Generic.List<Transform> { t };
                Transform found = null;
                while (found == null && level.Count > 0)
                {
                    var next = new System.Collections.Generic.List<Transform>();
                    foreach (Transform p in level)
                        for (int i = 0; i < p.childCount; i++) next.Add(p.GetChild(i));
                    found = next.FirstOrDefault(c => c.name == name);
                    level = next;
                }
                Assert.True(found != null, "no " + name + " under " + t.name);
                t = found;
            }
            return t.gameObject;
        }

        static GameObject Child(WindowBase window, string path) { return Child(window.GetClip().gameObject, path); }

        static void Click(GameObject go, int frames = 30)
        {
            go.SendMessage("OnClick");
            EngineLoop.RunFrames(frames);
        }

        static string Label(GameObject button) { return Child(button, "Label").GetComponent<UILabel>().text; }

        static bool Shown(WindowBase window) { return window.GetClip().alpha == 1f; }

        [Fact]
        public void NewGameCreatesTheSaveInASlotAndLoadsTheWorldMap()
        {
            StartMainMenu();
            Assert.False(Child(W.MainMenu, "ContinueButton").activeSelf);
            Click(Child(W.MainMenu, "NewGameButton"));
            Assert.False(Shown(W.MainMenu));
            Assert.True(Shown(W.SavegameSlotsMenu));
            Assert.Equal("NEW SLOT", Label(Child(W.SavegameSlotsMenu, "Button0")));

            Click(Child(W.SavegameSlotsMenu, "Button0"), 60);
            Assert.True(File.Exists(Path.Combine(DataPath, "playerdata_slot_1.gd")));
            Assert.Equal("WorldMapRes", SceneManager.GetActiveScene().name);
        }

        // With no save, Continue is hidden: Return on the menu as it opens takes New game's slot menu.
        [Fact]
        public void ReturnOnAFreshStartPicksNewGameNotTheHiddenContinue()
        {
            StartMainMenu();
            Assert.False(Child(W.MainMenu, "ContinueButton").activeSelf);
            Input.SetKey(KeyCode.Return, true);
            EngineLoop.RunFrame();
            Input.SetKey(KeyCode.Return, false);
            EngineLoop.RunFrames(30);
            Assert.True(Shown(W.SavegameSlotsMenu));
            Assert.True(Child(W.SavegameSlotsMenu, "Button0").activeSelf);
            Assert.Equal("NEW SLOT", Label(Child(W.SavegameSlotsMenu, "Button0")));
        }

        // A slot that holds a save: Continue lists it under its label and loads it; New game (also
        // after Continue and Back) asks before it overwrites it: No keeps it, Yes writes a new game
        // over it in the same slot.
        [Fact]
        public void ContinueLoadsASavedSlotAndNewGameAsksBeforeOverwritingIt()
        {
            StartMainMenu();
            Click(Child(W.MainMenu, "NewGameButton"));
            Click(Child(W.SavegameSlotsMenu, "Button0"), 60);
            string label = GameOptionsController.Instance.GetSaveSlotLabelById(1);
            Assert.NotEqual("", label);

            StartMainMenu();
            Assert.True(Child(W.MainMenu, "ContinueButton").activeSelf);
            Click(Child(W.MainMenu, "ContinueButton"));
            Assert.Equal(label, Label(Child(W.SavegameSlotsMenu, "Button0")));
            Assert.False(Child(W.SavegameSlotsMenu, "Button1").activeSelf);
            PlayerDataController.GetPlayerData().SlotId = 0;
            Click(Child(W.SavegameSlotsMenu, "Button0"), 60);
            Assert.Equal(1, PlayerDataController.GetPlayerData().SlotId);
            Assert.Equal("WorldMapRes", SceneManager.GetActiveScene().name);

            // Continue, Back, then New game: the slot buttons set up twice answer once.
            StartMainMenu();
            Click(Child(W.MainMenu, "ContinueButton"));
            Click(Child(W.SavegameSlotsMenu, "ButtonBack"));
            Click(Child(W.MainMenu, "NewGameButton"));
            Assert.Equal(label, Label(Child(W.SavegameSlotsMenu, "Button0")));
            UISprite prompt = Child(W.SavegameSlotsMenu, "RewriteMessage").GetComponent<UISprite>();
            string save = Path.Combine(DataPath, "playerdata_slot_1.gd");
            File.SetLastWriteTimeUtc(save, new System.DateTime(2000, 1, 1));
            Click(Child(W.SavegameSlotsMenu, "Button0"));
            Assert.Equal(1f, prompt.alpha);
            Click(Child(W.SavegameSlotsMenu, "NoButton"));
            Assert.Equal(0f, prompt.alpha);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal(2000, File.GetLastWriteTimeUtc(save).Year);

            Click(Child(W.SavegameSlotsMenu, "Button0"));
            Click(Child(W.SavegameSlotsMenu, "YesButton"), 60);
            Assert.Equal("WorldMapRes", SceneManager.GetActiveScene().name);
            Assert.NotEqual(2000, File.GetLastWriteTimeUtc(save).Year);
            Assert.False(File.Exists(Path.Combine(DataPath, "playerdata_slot_2.gd")));
        }

        // A save file whose slot has no label (its INI entry lost) is not offered by Continue, the
        // saves after it are, and New game shows that slot as a new one that it fills without asking.
        [Fact]
        public void ASaveWithAnEmptySlotLabelIsNotListedAndIsTakenAsANewSlot()
        {
            StartMainMenu();
            Click(Child(W.MainMenu, "NewGameButton"));
            Click(Child(W.SavegameSlotsMenu, "Button0"), 60);
            StartMainMenu();
            Click(Child(W.MainMenu, "NewGameButton"));
            Click(Child(W.SavegameSlotsMenu, "Button1"), 60);
            string label = GameOptionsController.Instance.GetSaveSlotLabelById(2);
            Assert.NotEqual("", label);
            GameOptionsController.Instance.SetSlotNameEmpty(1, string.Empty);

            StartMainMenu();
            Click(Child(W.MainMenu, "ContinueButton"));
            Assert.False(Child(W.SavegameSlotsMenu, "Button0").activeSelf);
            Assert.True(Child(W.SavegameSlotsMenu, "Button1").activeSelf);
            Assert.Equal(label, Label(Child(W.SavegameSlotsMenu, "Button1")));
            Assert.True(Child(W.SavegameSlotsMenu, "ButtonBack").activeSelf);

            Click(Child(W.SavegameSlotsMenu, "ButtonBack"));
            Click(Child(W.MainMenu, "NewGameButton"));
            Assert.Equal("NEW SLOT", Label(Child(W.SavegameSlotsMenu, "Button0")));
            Click(Child(W.SavegameSlotsMenu, "Button0"), 60);
            Assert.Equal("WorldMapRes", SceneManager.GetActiveScene().name);
        }

        // Options opens the options window on its main panel; Other swaps in the tips panel, whose
        // toggle is kept in the INI and read again at the next start; Back goes panel, then menu.
        [Fact]
        public void OptionsOpensItsPanelsAndKeepsTheTipsSettingForTheNextStart()
        {
            StartMainMenu();
            Click(Child(W.MainMenu, "SettingsButton"));
            Assert.True(Shown(W.OptionsWindow));
            Assert.False(Shown(W.MainMenu));
            GameObject window = W.OptionsWindow.GetClip().gameObject;
            Assert.True(Child(window, "OptionsMain").activeSelf);
            Assert.False(Child(window, "OptionsLanguage").activeSelf);
            Assert.False(Child(window, "OptionsCheat").activeSelf);
            Assert.Equal("Language", Label(Child(window, "OptionsMain/Language/MainButton")));

            Click(Child(window, "OptionsMain/Other/MainButton"));
            Assert.True(Child(window, "OptionsOther").activeSelf);
            Assert.False(Child(window, "OptionsMain").activeSelf);
            Assert.True(GameOptionsController.Instance.TipsEnable);
            Click(Child(window, "OptionsOther/TipsEnable/MainButton"));
            Assert.False(GameOptionsController.Instance.TipsEnable);

            Click(Child(window, "BackButton"));
            Assert.True(Child(window, "OptionsMain").activeSelf);
            Click(Child(window, "BackButton"));
            Assert.False(Shown(W.OptionsWindow));
            Assert.True(Shown(W.MainMenu));

            GameOptionsController.Instance.TipsEnable = true;
            StartMainMenu();
            Assert.False(GameOptionsController.Instance.TipsEnable);
            Assert.False(Child(W.OptionsWindow, "OptionsOther/TipsEnable/Toggle").GetComponent<UIToggle>().value);
        }

        // The options menu window's Back hides it and shows the main menu again.
        [Fact]
        public void OptionsMenuBackShowsTheMainMenuAgain()
        {
            StartMainMenu();
            var options = new Assets.Scripts.Windows.MainMenu.OptionsMenu();
            options.Init(WindowsController.WindowTidE.OptionsWindow);
            W.MainMenu.HideOutWindow(null);
            options.ShowInWindow(null);
            EngineLoop.RunFrames(30);
            Click(Child(options, "BackButton"));
            Assert.False(Shown(options));
            Assert.True(Shown(W.MainMenu));
        }

        // Video and audio open the title screen's options: a resolution, fullscreen and the music
        // volume set there are applied at once, kept, and applied again at the next start (vsync too).
        [Fact]
        public void VideoAndAudioOptionsApplyAndAreAppliedAgainAtTheNextStart()
        {
            StartMainMenu();
            Click(Child(W.MainMenu, "SettingsButton"));
            Click(Child(W.OptionsWindow, "VideoAudio/MainButton"));
            Assert.False(Shown(W.OptionsWindow));
            Assert.True(Gui.TitleScrn.optionsMenu.IsShow());
            Click(Child(Gui.TitleScrn.optionsMenu.GetContainer(), "Button0"));
            GameObject menu = Gui.TitleScrn.videoAudioOptionsMenu.GetContainer();
            Assert.True(Gui.TitleScrn.videoAudioOptionsMenu.IsShow());

            Click(Child(menu, "Button0/Submenu/Button1"));
            Assert.Equal(1600, Screen.width);
            Click(Child(menu, "Button1/Submenu/Button1"));
            Assert.True(Screen.fullScreen);
            Click(Child(menu, "Button2/Submenu/Button0"));
            Assert.Equal(90f, GameOptionsController.Instance.GetMusicVolume());
            PlayerPrefs.SetString("v_sync", "yes");

            Screen.SetResolution(1280, 720, false);
            GameOptionsController.Instance.SetMusicVolume("100");
            StartMainMenu();
            Assert.Equal(1600, Screen.width);
            Assert.Equal(900, Screen.height);
            Assert.True(Screen.fullScreen);
            Assert.Equal(1, QualitySettings.vSyncCount);
            Assert.Equal(90f, GameOptionsController.Instance.GetMusicVolume());
        }

        // The cheat panel shows where the test data allows it; a start value that is not in its
        // list shows the list's first entry, and a click steps through the list from there.
        [Fact]
        public void ACheatValueNotInItsListShowsTheFirstEntry()
        {
            StartMainMenu();
            Assert.False(Child(W.OptionsWindow, "OptionsMain/Cheats").activeSelf);

            // The test data's inspector switch, on the tester object that the next start finds.
            PartyTesterMono tester = PlayerDataController.GetTestData();
            tester.CheatForQuests = true;
            Object.DontDestroyOnLoad(tester.gameObject);
            GameOptionsController.Instance.StartMoneyCount = 1000;
            StartMainMenu();
            Click(Child(W.MainMenu, "SettingsButton"));
            Click(Child(W.OptionsWindow, "OptionsMain/Cheats/MainButton"));
            Assert.True(Child(W.OptionsWindow, "OptionsCheat").activeSelf);

            GameObject money = Child(W.OptionsWindow, "OptionsCheat/MoneyStartCount");
            Assert.Equal("0", Child(money, "ValueLabel").GetComponent<UILabel>().text);
            Click(Child(money, "MainButton"));
            Assert.Equal("25000", Child(money, "ValueLabel").GetComponent<UILabel>().text);
            Assert.Equal(25000, GameOptionsController.Instance.StartMoneyCount);
        }

        // Language: a choice asks first, then the main menu reloads in it and keeps it; a language
        // beyond the localisation's four (ES) then starts a new game on its own content tables.
        [Fact]
        public void ChangingTheLanguageReloadsTheMainMenuInItAndANewGameLoadsItsTables()
        {
            StartMainMenu();
            Click(Child(W.MainMenu, "SettingsButton"));
            Click(Child(W.OptionsWindow, "Language/MainButton"));
            Assert.True(Child(W.OptionsWindow, "OptionsLanguage").activeSelf);
            Click(Child(W.OptionsWindow, "OptionsLanguage/RU/MainButton"));
            Assert.True(Shown(W.ExitWarningWindow));
            Assert.Equal("en", GameOptionsController.Instance.Language);

            Click(Child(W.ExitWarningWindow, "YesButton"), 60);
            Assert.Equal("ru", GameOptionsController.Instance.Language);
            Assert.Equal("ru", PlayerPrefs.GetString("language"));
            Assert.Equal(Localisator.LocalisationE.Russian, Localisator.Localisation);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal("НОВАЯ ИГРА", Label(Child(W.MainMenu, "NewGameButton")));

            Click(Child(W.MainMenu, "SettingsButton"));
            Click(Child(W.OptionsWindow, "Language/MainButton"));
            Click(Child(W.OptionsWindow, "OptionsLanguage/ES/MainButton"));
            Click(Child(W.ExitWarningWindow, "YesButton"), 120);
            Assert.Equal("es", GameOptionsController.Instance.Language);
            Click(Child(W.MainMenu, "NewGameButton"));
            Click(Child(W.SavegameSlotsMenu, "Button0"), 60);
            Assert.Equal("WorldMapRes", SceneManager.GetActiveScene().name);
            Assert.Equal(6, PartyData.GetThemesDataDic().Count);
            Assert.Equal("Fiesta gamer", PartyData.GetThemeData(2).name);
        }

        [Fact]
        public void ACommentReachesTheServer()
        {
            StartMainMenu();
            Click(Child(W.MainMenu, "CommentButton/Button"));
            Assert.True(Shown(W.CommentWindow));
            Child(W.CommentWindow, "Comment/Input").GetComponent<UIInput>().value = "great party " + DataPath;
            Click(Child(W.CommentWindow, "SendButton"), 1);
            GameServer.ReceivedRequest sent = null;
            for (int i = 0; i < 5000 && sent == null; i++)
            {
                EngineLoop.RunFrames(1);
                System.Threading.Thread.Sleep(2);
                sent = Server.Received.FirstOrDefault(r => r.Fields.Values.Any(v => v.Contains("great party " + DataPath)));
            }
            Assert.NotNull(sent);
            Assert.Equal("/mailto.php", sent.Path);
            Assert.Equal("comment", sent.Fields["type"]);
            Assert.False(Shown(W.CommentWindow));
        }

        [Fact]
        public void QuitEndsTheGame()
        {
            StartMainMenu();
            Click(Child(W.MainMenu, "ExitButton"), 2);
            Assert.True(EngineLoop.QuitRequested);
        }

        // The title-screen route: brisaZoAction picks the screen Init opens and is then spent; the
        // title screen's options menu, which Video and audio open, goes back to the main menu.
        [Fact]
        public void TheTitleRouteShowsTheTitleScreenWhoseOptionsOpenAndComeBack()
        {
            BrisaZoMainMenu.brisaZoAction = BrisaZoMainMenu.BrisaZoAction.OpenTitleMenu;
            StartMainMenu();
            Assert.Equal(BrisaZoMainMenu.BrisaZoAction.No, BrisaZoMainMenu.brisaZoAction);
            Assert.True(Gui.IsCurrentScreen(Gui.TitleScrn));
            Assert.False(Gui.TitleScrn.titleScreenMenu.IsShow());
            // Its legend's back sign is Backspace, a key the menus take for back (Space selects).
            Assert.Equal("Keyboard_Backspace", EngineLoop.AllObjects.First(o => o.name == "UObjSign" && o.transform.parent.name == "InfoSignBack").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);

            Click(Child(W.MainMenu, "SettingsButton"));
            Click(Child(W.OptionsWindow, "VideoAudio/MainButton"));
            Assert.Same(Gui.TitleScrn.optionsMenu, MenuInputManager.Instance.menu);
            Click(Child(Gui.TitleScrn.optionsMenu.GetContainer(), "Button5"));
            Assert.False(Gui.TitleScrn.optionsMenu.IsShow());
            Assert.True(Shown(W.MainMenu));

            BrisaZoMainMenu.brisaZoAction = BrisaZoMainMenu.BrisaZoAction.CutsceneMenu;
            StartMainMenu();
            Assert.True(Gui.TitleScrn.optionsMenu.IsShow());
            Assert.True(Gui.TitleScrn.cutsceneMenu.IsShow());
        }

        // Back goes to the screen left last even when that screen is in the history twice, and
        // back again goes on to the one left before it.
        [Fact]
        public void BackWalksTheHistoryThroughAScreenInItTwice()
        {
            BrisaZoMainMenu.brisaZoAction = BrisaZoMainMenu.BrisaZoAction.OpenTitleMenu;
            StartMainMenu();
            Gui.ShowScreen(Gui.ScreenType.BlackScreen, null, false);
            Gui.ShowScreen(Gui.ScreenType.TitleScreen, null, false);
            Gui.ShowScreen(Gui.ScreenType.BlackScreen, null, false);
            Gui.BackScreen(false);
            Assert.True(Gui.IsCurrentScreen(Gui.TitleScrn));
            Gui.BackScreen(false);
            Assert.True(Gui.IsCurrentScreen(Gui.BlackScrn));
        }
    }
}
