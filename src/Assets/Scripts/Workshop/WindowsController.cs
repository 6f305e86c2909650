/*
 * Keeps one registry of UI windows for gameplay, the workshop editor, the main menu and the world
 * map, and routes Escape and controller back input to the right window. Each Init method resolves
 * the NGUI root panel, creates a fixed set of window types through CreateWindowType, and registers
 * UpdateControll with FrameCreator. CreateWindowType stores every window both in a typed public
 * field and in the shared _windowsList; lookup, toggling, hiding and destruction by type all go
 * through that list. OpenMenu hides every other visible window while an exit window is open and
 * remembers them in _hidedByExitList, so they can be shown again when it closes. DestroyAllWindows
 * unregisters the frame callback and empties the list, so an Init method must run again before
 * windows are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Windows.ElectricityBarWindow;
using Assets.Scripts.Windows.FunBarWindow;
using Assets.Scripts.Windows.GameHUDWindow;
using Assets.Scripts.Windows.GameOverWindow;
using Assets.Scripts.Windows.MainMenu;
using Assets.Scripts.Windows.MobileTabletWindow;
using Assets.Scripts.Windows.ObjectiveWindow;
using Assets.Scripts.Windows.OptionsWindow;
using Assets.Scripts.Windows.PartyPopUp;
using Assets.Scripts.Windows.PlayerInfoWindow;
using Assets.Scripts.Windows.TipWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.Windows.CommentWindow;
using Assets.Scripts.Workshop.LevelManagement;
using InControl;
using Steamworks;
using UnityEngine;
using Assets.Scripts.Workshop.Windows;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// Holds all window state on one eagerly created instance; every public member is static and
    /// reaches that state through Instance or _instance.
    /// </summary>
    public class WindowsController
    {

        /// <summary>
        /// Typed references are filled by CreateWindowType and stay null until the current scene's
        /// Init method creates that type. DestroyAllWindows resets only five of them, so the rest
        /// keep their last instance after the list is cleared.
        /// </summary>
        public HelpWindow HelpWind;
        public ToolSelectorWindow ToolSelectorWindow;
        public InformationWindow InformationWindow;
        public ContexMenuWindow ContexMenuWindow;
        public WarningWindow WarningWindow;
        public SavePublishWindow SavePublishWindow;
        public ExitWindowLocal ExitWindowLocal;
        public ExitWindowPublic ExitWindowPublic;
        public TrackCharacterWindow TrackCharacterWindow;
        public TrackSelectorWindow TrackSelectorWindow;
        public DialogWindow DialogWindow;
        public HintWindow HintWindow;
        public LayersWindow LayerWindow;
        public ThemeSelectionWindow ThemeSelectionWindow;
        public PartyPopUpWindow PartyPopUpWindow;
        public FeedUIWindow FeedUIWindow;
        public GameHUDWindow GameHUDWindow;
        public TimerHUDWindow TimerHUDWindow;
        public ToolSelectorGameWindow ToolSelectorGameWindow;
        public WinScreenWindow WinScreenWindow;
        public MainMenu MainMenu;
        public SavegameSlotsMenu SavegameSlotsMenu;
        public ToolWindow ToolWindow;
        public TriggerEventWindow TriggerEventWindow;
        public ExitWarningWindow ExitWarningWindow;
        public TrackCreatorWindow TrackCreatorWindow;
        public GradeLocationWindow GradeLocationWindow;
        public CalendarWindow CalendarWindow;
        public HolidayWindow HolidayWindow;
        public FunBarWindow FunBarWindow;
        public ElectricityBarWindow ElectricityBarWindow;
        public ObjectiveWindow ObjectiveWindow;
        public TipWindow TipWindow;
        public NotificationPreviewWindow NotificationPreviewWindow;
        public HintUniversalWindow HintUniversalWindow;
        public MobileTabletWindow MobileTabletWindow;
        public GameOverWindow GameOverWindow;
        public OptionsWindow OptionsWindow;
        public CommentWindow CommentWindow;
        public TopHupeBublesWindow TopHipeBublesWindow;
        public PlayerInfoWindow PlayerInfoWindow;
        public ModStatusBarWindow ModStatusBarWindow;


        public ManualWindow ManualWindow;

        /// <summary>
        /// SwithchVisibleInfoLable does nothing while this panel is null.
        /// </summary>
        private static UIPanel InfoLabel;

        /// <summary>
        /// Keys that identify window kinds; each window is handed its key through Init(windowE) and
        /// reports it back through GetWindowType, which every lookup in this class compares
        /// against.
        /// </summary>
        public enum WindowTidE
        {
            ToolSelector,
            HelpWindow,
            Information,
            ContexMenu,
            WarningWindow,
            InfoLabel,
            SavePublishWindow,
            ExitWindowLocal,
            ExitWindowPublic,
            TrackCharacterWindow,
            TrackSelectorWindow,
            TrackCreatorWindow,
            DialogWindow,
            HintWindow,
            LayersWindow,
            ThemeSelectionWindow,
            PartyPopUpWindow,
            FeedUIWindow,
            GameHUDWindow,
            ToolSelectorGameWindow,
            WinScreenWindow,
            MainMenu,
            TimerHUDWindow,
            ToolWindow,
            ExitWarningWindow,
            GradeLocationWindow,
            CalendarWindow,
            FunBarWindow,
            ElectricityBarWindow,
            TwitchWinScreenWindow,
            ObjectiveWindow,
            TipWindow,
            PopUpTutorialWindow,
            HolidayWindow,
            NotificationPreviewWindow,
            HintUniversalWindow,
            MobileTabletWindow,
            QuestDialodWindow,
            OptionsWindow,
            CommentWindows,
            TopHipeBublesWindow,
            SaveGameSlotMenu,
            PlayerInfoWindow,
            GameOverWindow,
            ModStatusBarWindow,
            TriggerEventWindow,
            ManualWindow

        }

        #region Главный движок

        /// <summary>
        /// Created on first use of the class; the constructor sets up no windows, so Instance
        /// exists before any window does.
        /// </summary>
        private readonly static WindowsController _instance = new WindowsController();

        public static WindowsController Instance
        {
            get
            {
                return _instance;
            }
        }

        #endregion Главный движок


        /// <summary>
        /// Every created window in creation order. Lookups return the first match, so if a type is
        /// created twice without DestroyAllWindows, GetWindowByType keeps finding the older
        /// instance while the typed field points at the newer one.
        /// </summary>
        private List<WindowBase> _windowsList = new List<WindowBase>();

        /// <summary>
        /// Windows that OpenMenu hid when it showed an exit window; they are shown again and the
        /// list is cleared when that exit window closes.
        /// </summary>
        private List<WindowBase> _hidedByExitList = new List<WindowBase>();

        private UIPanel _nguiRoot;

        /// <summary>
        /// Null until an Init method that calls InitRoot has run.
        /// </summary>
        public static UIPanel NguiRoot
        {
            get { return _instance._nguiRoot; }
        }

        /// <summary>
        /// Prefers a scene object named NguiRoot and uses its UIPanel; if no such object exists, it
        /// falls back to the workshop controller's UiRoot.
        /// </summary>
        private static void InitRoot()
        {
            var root = GameObject.Find("NguiRoot");
            if (root != null)
                _instance._nguiRoot = root.GetComponent<UIPanel>();
            else
                _instance._nguiRoot = WorkshopController.Instance.UiRoot;
        }

        /// <summary>
        /// Window set for gameplay scenes. Creation order sets the order of _windowsList, and
        /// HideAllWindows and HideAllExceptWindow follow that order. UpdateControll is registered
        /// last, after the windows it inspects exist, and DestroyAllWindows removes it again.
        /// </summary>
        public static void InitWindows()
        {
            InitRoot();
            CreateWindowType(WindowTidE.FeedUIWindow);
            CreateWindowType(WindowTidE.QuestDialodWindow);
            CreateWindowType(WindowTidE.NotificationPreviewWindow);
            CreateWindowType(WindowTidE.GameHUDWindow);
            CreateWindowType(WindowTidE.ToolWindow);
            CreateWindowType(WindowTidE.TriggerEventWindow);
            CreateWindowType(WindowTidE.TimerHUDWindow);
            CreateWindowType(WindowTidE.ToolSelectorGameWindow);
            CreateWindowType(WindowTidE.ExitWarningWindow);
            CreateWindowType(WindowTidE.FunBarWindow);
            CreateWindowType(WindowTidE.TopHipeBublesWindow);
            CreateWindowType(WindowTidE.ElectricityBarWindow);
            CreateWindowType(WindowTidE.ObjectiveWindow);
            CreateWindowType(WindowTidE.PopUpTutorialWindow);
            CreateWindowType(WindowTidE.TipWindow);
            CreateWindowType(WindowTidE.HintUniversalWindow);
            CreateWindowType(WindowTidE.ModStatusBarWindow);
            CreateWindowType(WindowTidE.ManualWindow);
            FrameCreator.AddNormal(UpdateControll, 0F, false);
        }

        /// <summary>
        /// Window set for the workshop editor. TipWindow and HintUniversalWindow are also in
        /// InitWindows, so running both without DestroyAllWindows in between adds a second instance
        /// of each and calls AddNormal a second time.
        /// </summary>
        public static void InitWorkshopWindows()
        {
            InitRoot();

            CreateWindowType(WindowTidE.HelpWindow);
            CreateWindowType(WindowTidE.ToolSelector);
            CreateWindowType(WindowTidE.Information);
            CreateWindowType(WindowTidE.WarningWindow);
            CreateWindowType(WindowTidE.DialogWindow);
            CreateWindowType(WindowTidE.HintWindow);
            CreateWindowType(WindowTidE.LayersWindow);
            CreateWindowType(WindowTidE.SavePublishWindow);
            CreateWindowType(WindowTidE.ExitWindowLocal);
            CreateWindowType(WindowTidE.ExitWindowPublic);
            CreateWindowType(WindowTidE.ContexMenu);
            CreateWindowType(WindowTidE.TrackCharacterWindow);
            CreateWindowType(WindowTidE.TrackSelectorWindow);
            CreateWindowType(WindowTidE.TrackCreatorWindow);
            CreateWindowType(WindowTidE.TipWindow);
            CreateWindowType(WindowTidE.HintUniversalWindow);
            FrameCreator.AddNormal(UpdateControll, 0F, false);
        }

        /// <summary>
        /// Unlike the other Init methods, this one neither calls InitRoot nor registers
        /// UpdateControll, so it depends on an earlier Init for the root panel and for input
        /// handling.
        /// </summary>
        public static void InitWinWindow()
        {
            CreateWindowType(WindowTidE.FeedUIWindow);
            CreateWindowType(WindowTidE.QuestDialodWindow);
            CreateWindowType(WindowTidE.WinScreenWindow);
            CreateWindowType(WindowTidE.GameHUDWindow);
            WindowsController.CreateWindowType(WindowTidE.HintUniversalWindow);
        }

        /// <summary>
        /// Window set for the main menu scene; ExitWarningWindow and CommentWindows are created
        /// here as well.
        /// </summary>
        public static void InitMainMenu()
        {
            InitRoot();
            CreateWindowType(WindowTidE.MainMenu);
            CreateWindowType(WindowTidE.SaveGameSlotMenu);
            CreateWindowType(WindowTidE.OptionsWindow);
            CreateWindowType(WindowTidE.HintUniversalWindow);
            CreateWindowType(WindowTidE.ExitWarningWindow);
            CreateWindowType(WindowTidE.CommentWindows);
            FrameCreator.AddNormal(UpdateControll, 0F, false);
        }

        /// <summary>
        /// Window set for the world map. This is the only Init method that creates
        /// ThemeSelectionWindow, which UpdateControll needs to exist and be hidden before Escape
        /// can load the main menu.
        /// </summary>
        public static void InitWorldMap()
        {
            InitRoot();
            CreateWindowType(WindowTidE.ObjectiveWindow);
            CreateWindowType(WindowTidE.ThemeSelectionWindow);
            CreateWindowType(WindowTidE.PartyPopUpWindow);
            CreateWindowType(WindowTidE.FeedUIWindow);
            CreateWindowType(WindowTidE.QuestDialodWindow);
            CreateWindowType(WindowTidE.GameHUDWindow);
            CreateWindowType(WindowTidE.GradeLocationWindow);
            CreateWindowType(WindowTidE.HolidayWindow);
            CreateWindowType(WindowTidE.MobileTabletWindow);
            CreateWindowType(WindowTidE.GameOverWindow);
            CreateWindowType(WindowTidE.PlayerInfoWindow);
            CreateWindowType(WindowTidE.CalendarWindow);
            CreateWindowType(WindowTidE.TipWindow);
            CreateWindowType(WindowTidE.PopUpTutorialWindow);
            CreateWindowType(WindowTidE.HintUniversalWindow);
            CreateWindowType(WindowTidE.ExitWarningWindow);
            CreateWindowType(WindowTidE.ManualWindow);
            FrameCreator.AddNormal(UpdateControll, 0F, false);
        }

        public static void CheckTutorialPlay()
        {
        }

        /// <summary>
        /// Each case creates a new window, calls Init with the same key and adds the returned
        /// WindowBase to _windowsList. Nothing checks for an existing window of that type, and a
        /// key with no case adds nothing.
        /// </summary>
        public static void CreateWindowType(WindowTidE windowE)
        {
            var existsWindow =
                Instance._windowsList.FirstOrDefault(
                    a => a.GetWindowType() == windowE);

            switch (windowE)
            {
                case WindowTidE.HelpWindow:
                    Instance.HelpWind = new HelpWindow();
                    Instance._windowsList.Add(Instance.HelpWind.Init(windowE));
                    break;
                case WindowTidE.ToolSelector:
                    Instance.ToolSelectorWindow = new ToolSelectorWindow();
                    Instance._windowsList.Add(Instance.ToolSelectorWindow.Init(windowE));
                    break;
                case WindowTidE.Information:
                    Instance.InformationWindow = new InformationWindow();
                    Instance._windowsList.Add(Instance.InformationWindow.Init(windowE));
                    break;
                case WindowTidE.ContexMenu:
                    Instance.ContexMenuWindow = new ContexMenuWindow();
                    Instance._windowsList.Add(Instance.ContexMenuWindow.Init(windowE));
                    break;
                case WindowTidE.WarningWindow:
                    Instance.WarningWindow = new WarningWindow();
                    Instance._windowsList.Add(Instance.WarningWindow.Init(windowE));
                    break;
                case WindowTidE.SavePublishWindow:
                    Instance.SavePublishWindow = new SavePublishWindow();
                    Instance._windowsList.Add(Instance.SavePublishWindow.Init(windowE));
                    break;
                case WindowTidE.ExitWindowLocal:
                    Instance.ExitWindowLocal = new ExitWindowLocal();
                    Instance._windowsList.Add(Instance.ExitWindowLocal.Init(windowE));
                    break;
                case WindowTidE.ExitWindowPublic:
                    Instance.ExitWindowPublic = new ExitWindowPublic();
                    Instance._windowsList.Add(Instance.ExitWindowPublic.Init(windowE));
                    break;
                case WindowTidE.TrackCharacterWindow:
                    Instance.TrackCharacterWindow = new TrackCharacterWindow();
                    Instance._windowsList.Add(Instance.TrackCharacterWindow.Init(windowE));
                    break;
                case WindowTidE.TrackSelectorWindow:
                    Instance.TrackSelectorWindow = new TrackSelectorWindow();
                    Instance._windowsList.Add(Instance.TrackSelectorWindow.Init(windowE));
                    break;
                case WindowTidE.TrackCreatorWindow:
                    Instance.TrackCreatorWindow = new TrackCreatorWindow();
                    Instance._windowsList.Add(Instance.TrackCreatorWindow.Init(windowE));
                    break;
                case WindowTidE.DialogWindow:
                    Instance.DialogWindow = new DialogWindow();
                    Instance._windowsList.Add(Instance.DialogWindow.Init(windowE));
                    break;
                case WindowTidE.HintWindow:
                    Instance.HintWindow = new HintWindow();
                    Instance._windowsList.Add(Instance.HintWindow.Init(windowE));
                    break;
                case WindowTidE.LayersWindow:
                    Instance.LayerWindow = new LayersWindow();
                    Instance._windowsList.Add(Instance.LayerWindow.Init(windowE));
                    break;
                case WindowTidE.ThemeSelectionWindow:
                    Instance.ThemeSelectionWindow = new ThemeSelectionWindow();
                    Instance._windowsList.Add(Instance.ThemeSelectionWindow.Init(windowE));
                    break;
                case WindowTidE.PartyPopUpWindow:
                    Instance.PartyPopUpWindow = new PartyPopUpWindow();
                    Instance._windowsList.Add(Instance.PartyPopUpWindow.Init(windowE));
                    break;
                case WindowTidE.GameHUDWindow:
                    Instance.GameHUDWindow = new GameHUDWindow();
                    Instance._windowsList.Add(Instance.GameHUDWindow.Init(windowE));
                    break;
                case WindowTidE.TimerHUDWindow:
                    Instance.TimerHUDWindow = new TimerHUDWindow();
                    Instance._windowsList.Add(Instance.TimerHUDWindow.Init(windowE));
                    break;
                case WindowTidE.FeedUIWindow:
                    Instance.FeedUIWindow = new FeedUIWindow();
                    Instance._windowsList.Add(Instance.FeedUIWindow.Init(windowE));
                    break;
                case WindowTidE.ToolSelectorGameWindow:
                    Instance.ToolSelectorGameWindow = new ToolSelectorGameWindow();
                    Instance._windowsList.Add(Instance.ToolSelectorGameWindow.Init(windowE));
                    break;
                case WindowTidE.WinScreenWindow:
                    Instance.WinScreenWindow = new WinScreenWindow();
                    Instance._windowsList.Add(Instance.WinScreenWindow.Init(windowE));
                    break;
                case WindowTidE.MainMenu:
                    Instance.MainMenu = new MainMenu();
                    Instance._windowsList.Add(Instance.MainMenu.Init(windowE));
                    break;
                case WindowTidE.SaveGameSlotMenu:
                    Instance.SavegameSlotsMenu = new SavegameSlotsMenu();
                    Instance._windowsList.Add(Instance.SavegameSlotsMenu.Init(windowE));
                    break;
                case WindowTidE.OptionsWindow:
                    Instance.OptionsWindow = new OptionsWindow();
                    Instance._windowsList.Add(Instance.OptionsWindow.Init(windowE));
                    break;

                case WindowTidE.ToolWindow:
                    Instance.ToolWindow = new ToolWindow();
                    Instance._windowsList.Add(Instance.ToolWindow.Init(windowE));
                    break;
                case WindowTidE.ExitWarningWindow:
                    Instance.ExitWarningWindow = new ExitWarningWindow();
                    Instance._windowsList.Add(Instance.ExitWarningWindow.Init(windowE));
                    break;
                case WindowTidE.FunBarWindow:
                    Instance.FunBarWindow = new FunBarWindow();
                    Instance._windowsList.Add(Instance.FunBarWindow.Init(windowE));
                    break;
                case WindowTidE.ElectricityBarWindow:
                    Instance.ElectricityBarWindow = new ElectricityBarWindow();
                    Instance._windowsList.Add(Instance.ElectricityBarWindow.Init(windowE));
                    break;
                case WindowTidE.GradeLocationWindow:
                    Instance.GradeLocationWindow = new GradeLocationWindow();
                    Instance._windowsList.Add(Instance.GradeLocationWindow.Init(windowE));
                    break;
                case WindowTidE.CalendarWindow:
                    Instance.CalendarWindow = new CalendarWindow();
                    Instance._windowsList.Add(Instance.CalendarWindow.Init(windowE));
                    break;
                case WindowTidE.HolidayWindow:
                    Instance.HolidayWindow = new HolidayWindow();
                    Instance._windowsList.Add(Instance.HolidayWindow.Init(windowE));
                    break;
                case WindowTidE.ObjectiveWindow:
                    Instance.ObjectiveWindow = new ObjectiveWindow();
                    Instance._windowsList.Add(Instance.ObjectiveWindow.Init(windowE));
                    break;
                case WindowTidE.TipWindow:
                    Instance.TipWindow = new TipWindow();
                    Instance._windowsList.Add(Instance.TipWindow.Init(windowE));
                    break;
                case WindowTidE.NotificationPreviewWindow:
                    Instance.NotificationPreviewWindow = new NotificationPreviewWindow();
                    Instance._windowsList.Add(Instance.NotificationPreviewWindow.Init(windowE));
                    break;
                case WindowTidE.HintUniversalWindow:
                    Instance.HintUniversalWindow = new HintUniversalWindow();
                    Instance._windowsList.Add(Instance.HintUniversalWindow.Init(windowE));
                    break;
                case WindowTidE.MobileTabletWindow:
                    Instance.MobileTabletWindow = new MobileTabletWindow();
                    Instance._windowsList.Add(Instance.MobileTabletWindow.Init(windowE));
                    break;

                case WindowTidE.GameOverWindow:
                    Instance.GameOverWindow = new GameOverWindow();
                    Instance._windowsList.Add(Instance.GameOverWindow.Init(windowE));
                    break;
                case WindowTidE.CommentWindows:
                    Instance.CommentWindow = new CommentWindow();
                    Instance._windowsList.Add(Instance.CommentWindow.Init(windowE));
                    break;
                case WindowTidE.TopHipeBublesWindow:
                    Instance.TopHipeBublesWindow = new TopHupeBublesWindow();
                    Instance._windowsList.Add(Instance.TopHipeBublesWindow.Init(windowE));
                    break;
                case WindowTidE.PlayerInfoWindow:
                    Instance.PlayerInfoWindow = new PlayerInfoWindow();
                    Instance._windowsList.Add(Instance.PlayerInfoWindow.Init(windowE));
                    break;
                case WindowTidE.ModStatusBarWindow:
                    Instance.ModStatusBarWindow = new ModStatusBarWindow();
                    Instance._windowsList.Add(Instance.ModStatusBarWindow.Init(windowE));
                    break;
                case WindowTidE.TriggerEventWindow:
                    Instance.TriggerEventWindow = new TriggerEventWindow();
                    Instance._windowsList.Add(Instance.TriggerEventWindow.Init(windowE));
                    break;
                case WindowTidE.PopUpTutorialWindow:
                    // No typed field holds this window, so it can only be reached through type
                    // lookups such as HideWindow or SwitchWindowVisible.
                    Instance._windowsList.Add(new PopUpTutorialWindow().Init(windowE));
                    break;
                case WindowTidE.ManualWindow:
                    Instance.ManualWindow = new ManualWindow();
                    Instance._windowsList.Add(Instance.ManualWindow.Init(windowE));
                    break;
            }
        }

        /// <summary>
        /// Returns quietly when the workshop window set has not been created.
        /// </summary>
        public static void ShowSavePublishWindow(SavePublishWindow.SavePublishType type)
        {
            if(Instance.SavePublishWindow == null) return;                   
            Instance.SavePublishWindow.ShowWindow(null, type);
        }

        /// <summary>
        /// A null item closes the menu. Otherwise the position is clamped to x 0..550 and y
        /// 90..360, so (700, 50) becomes (550, 90). The menu gets every selected or hovered
        /// workshop item, not only the item passed in. ContexMenuWindow is used directly, so
        /// InitWorkshopWindows must have run.
        /// </summary>
        public static void ShowContextMenu(Vector2 pos, WorkshopEditItem item)
        {
            if (item == null)
            {
                Instance.ContexMenuWindow.HideOutWindow(null);
                return;
            }

            pos.x = Mathf.Clamp(pos.x, 0, 550);
            pos.y = Mathf.Clamp(pos.y, 90, 360);
            Instance.ContexMenuWindow.UpdateAndShow(pos, WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected || e.GetData().IsHovered).ToList());
        }

        /// <summary>
        /// Shows the warning window only when at least one message is queued; it does not hide it
        /// when there are none.
        /// </summary>
        public static void ShowWarnignWindows()
        {
            if (Instance.WarningWindow == null) return;
            if (Instance.WarningWindow.MessageCount() > 0)
                Instance.WarningWindow.ShowInWindow(null);
        }

        /// <summary>
        /// Fewer items than MinCount resets the bar to 0 and disables it; equal or more enables it.
        /// With MinCount 5, a count of 3 disables the bar at 0, and a count of 5 enables it without
        /// touching its value.
        /// </summary>
        public static void SwitchEnabledScrollBar(UIScrollBar scrollBar, int currentCount, int MinCount)
        {
            if (scrollBar == null) return;
            if (currentCount < MinCount)
            {
                scrollBar.value = 0;
                scrollBar.enabled = false;
            }
            else
                scrollBar.enabled = true;
        }

        public static void HideWarnignWindows()
        {
            if (Instance.WarningWindow == null) return;                       
            Instance.WarningWindow.HideOutWindow(null);
        }

        /// <summary>
        /// Calls HideOutWindow on every registered window, including ones already hidden.
        /// </summary>
        public static void HideAllWindows()
        {
            Instance._windowsList.ForEach(e => e.HideOutWindow(null));
        }

        public static void ClearAllWarningMessages()
        {
            if (Instance.WarningWindow == null) return;
            Instance.WarningWindow.ClearAllMessages();
        }

        public static void SwithchVisibleInfoLable(bool state)
        {
            if (InfoLabel == null) return;
            InfoLabel.gameObject.SetActive(state);
        }
        

        /// <summary>
        /// The callback is passed on to HideOutWindow; when no window of that type exists, the
        /// callback is never invoked.
        /// </summary>
        public static void HideWindow(WindowTidE windowE, Action act = null)
        {
            WindowBase windowBase = WindowsController.GetWindowByType(windowE);
            if(windowBase != null)
                windowBase.HideOutWindow(act);
        }

        /// <summary>
        /// Toggles the workshop exit window. SavePublishWindow, ExitWindowLocal and
        /// ExitWindowPublic are used without null checks, so InitWorkshopWindows must have run.
        /// Input access at the end follows the exit window's phase after the toggle.
        /// </summary>
        public static void OpenMenu()
        {
            // Leaves workshop play mode first and restores input, so the exit logic below runs
            // against the editor state.
            if (GameController.Instance.IsWorkshopPlayMode)
            {
                WorkshopInputController.SetInputAccess(true, true);
                WorkshopLevelLauncher.Instance.ExitPlayMode();
            }

            // While the save/publish window is open or opening, this call only closes it and
            // changes nothing else.
            if (_instance.SavePublishWindow.GetViewPhase() == WindowBase.ShowPhaseE.Showed ||
                _instance.SavePublishWindow.GetViewPhase() == WindowBase.ShowPhaseE.ShowIn)
            {
                _instance.SavePublishWindow.HideOutWindow(null);
                return;
            }

            Debug.Log("WorkshopController.Instance.workshopUGCData.publishedFileId + " + WorkshopController.Instance.workshopUGCData.publishedFileId);
            WindowsController.WindowTidE exitType = WindowTidE.ExitWindowPublic;
            WindowBase window = Instance.ExitWindowPublic;
            // A published file id of zero selects the local exit window; any other id selects the
            // public one.
            if (WorkshopController.Instance.workshopUGCData.publishedFileId == new PublishedFileId_t(0))
            {
                exitType = WindowTidE.ExitWindowLocal;
                window = Instance.ExitWindowLocal;
            }
            else if(Instance.ExitWindowLocal.GetViewPhase() == WindowBase.ShowPhaseE.Showed)
                Instance.ExitWindowLocal.HideOutWindow(null);

            Debug.Log("type " + exitType);
            Debug.Log("window " + window);

            WindowsController.SwitchWindowVisible(exitType);

            // The phase is read after SwitchWindowVisible, so this branch runs when the toggle has
            // just opened the exit window and the else branch runs when it has just closed it.
            if (window.GetViewPhase() == WindowBase.ShowPhaseE.ShowIn || window.GetViewPhase() == WindowBase.ShowPhaseE.Showed)
            {
                Instance._hidedByExitList.Clear();
                Instance._windowsList.Where(a => a.GetWindowType() != exitType && (a.GetViewPhase() == WindowBase.ShowPhaseE.ShowIn || a.GetViewPhase() == WindowBase.ShowPhaseE.Showed)).ToList();

                // Records the other visible or opening windows before HideAllExceptWindow runs,
                // while their phases still show what the user had open.
                foreach (var w in _instance._windowsList)
                {
                    if (w.GetWindowType() != exitType)
                        if (w.GetViewPhase() == WindowBase.ShowPhaseE.ShowIn || w.GetViewPhase() == WindowBase.ShowPhaseE.Showed)
                            Instance._hidedByExitList.Add(w);
                }

                WorkshopController.Reset();
                WorkshopLevelLauncher.Instance.ShowClip(false);
                WindowsController.HideAllExceptWindow(exitType);
            }
            else
            {
                // Reopens what the exit window hid, then clears the list so a later close does not
                // reopen the same windows again.
                Instance._hidedByExitList.ForEach(e => e.ShowInWindow(null));
                Instance._hidedByExitList.Clear();
                WorkshopLevelLauncher.Instance.ShowClip(true);
            }

            // Editor input is enabled only while the exit window is hidden or hiding, so it stays
            // blocked as long as the exit window is up.
            var enable = (window.GetViewPhase() == WindowBase.ShowPhaseE.Hided || window.GetViewPhase() == WindowBase.ShowPhaseE.HideOut);
            WorkshopInputController.SetInputAccess(enable, enable);
        }

        /// <summary>
        /// Runs through FrameCreator. Escape is read as a key down this frame and the back action
        /// comes from the active InControl device. A null mobile or player window counts as hidden,
        /// but a null theme window does not, so isHidedTheme is false outside the world map. Only
        /// the Hided phase counts as hidden, so a window that is still animating out blocks the
        /// checks that need it hidden.
        /// </summary>
        private static void UpdateControll()
        {
            var escReleased = Input.GetKeyDown(KeyCode.Escape);
            var androidEscape = InputManager.ActiveDevice != null && InputManager.ActiveDevice.BackWasPressed;
            var controllerButtonPressed = Input.anyKey;
            bool nullOver = Instance.GameOverWindow == null;
            bool isShowedOver = !nullOver && Instance.GameOverWindow.GetViewPhase() == WindowBase.ShowPhaseE.Showed;
            bool nullMobile = Instance.MobileTabletWindow == null;
            bool isShowedMobile = !nullMobile && Instance.MobileTabletWindow.GetViewPhase() == WindowBase.ShowPhaseE.Showed;
            bool isHidedMobile = !nullMobile && Instance.MobileTabletWindow.GetViewPhase() == WindowBase.ShowPhaseE.Hided || nullMobile;
            bool nullPlayer = Instance.PlayerInfoWindow == null;
            bool isShowedPlayer = !nullPlayer && Instance.PlayerInfoWindow.GetViewPhase() == WindowBase.ShowPhaseE.Showed;
            bool isHidedPlayer = !nullPlayer && Instance.PlayerInfoWindow.GetViewPhase() == WindowBase.ShowPhaseE.Hided || nullPlayer;
            bool nullTheme = Instance.ThemeSelectionWindow == null;
            bool isShowedTheme = !nullTheme && Instance.ThemeSelectionWindow.GetViewPhase() == WindowBase.ShowPhaseE.Showed;
            bool isHidedTheme = !nullTheme && Instance.ThemeSelectionWindow.GetViewPhase() == WindowBase.ShowPhaseE.Hided;
            
            // These checks are independent ifs, not a chain, so one press can trigger several
            // actions. They all use the flags computed above, so closing the mobile window in this
            // frame does not let the theme BackAction run until the next press.
            if (escReleased)
            {
                if (WorldIconController.isInit)
                {
                    // Escape returns to the main menu only when the theme, mobile and player
                    // windows are hidden and the game over window is not showing.
                    if (isHidedTheme && isHidedMobile && isHidedPlayer && !isShowedOver)
                    {
                        LoadMainMenu();
                    }
                }
                
                if (isHidedMobile)
                {
                    CheckExitWarning();
                }
                
                if (isShowedMobile)
                {
                    Instance.MobileTabletWindow.CloseButtonClick();
                }
                
                if (isShowedPlayer)
                {
                    Instance.PlayerInfoWindow.CloseButtonClick();
                }
                
                if (isShowedTheme)
                {
                    if (isHidedMobile)
                    {
                        Instance.ThemeSelectionWindow.BackAction();
                    }
                }

                // OpenMenu is used only in the standalone workshop, not in the in-game editor.
                if (!BrisazoWorkshop.IsIngameEditor && GameController.Instance.IsWorkshop)
                {
                    OpenMenu();
                }

                if (Instance.OptionsWindow != null && Instance.OptionsWindow.GetViewPhase() == WindowBase.ShowPhaseE.Showed)
                {
                    Instance.OptionsWindow.BackButtonClick();
                }
            }

            // Unlike the Escape branch, this one ignores the game over window and returns right
            // after LoadMainMenu, so CheckExitWarning does not also run.
            if (androidEscape)
            {
                if (WorldIconController.isInit)
                {
                    if (isHidedTheme && isHidedMobile && isHidedPlayer)
                    {
                        LoadMainMenu();
                        return;
                    }
                }
                
                CheckExitWarning();
            }
        }

        /// <summary>
        /// Returns at once when world icons are initialised. In the in-game editor outside play
        /// mode it toggles the leave-editor warning, which calls LoadMap on confirm. In a Game
        /// scene during workshop play mode it toggles the leave-party warning, which calls
        /// GameController.AbortParty. That warning is not shown while a party abort is in progress
        /// or while the mobile window exists and is not hidden.
        /// </summary>
        public static void CheckExitWarning()
        {
            if (WorldIconController.isInit)
            {
                return;
            }
            
            if (BrisazoWorkshop.IsIngameEditor && !GameController.Instance.IsWorkshopPlayMode)
            {
                // The warning opens only from the fully hidden phase; in any other phase,
                // including while it is animating, the call closes it.
                if (Instance.ExitWarningWindow != null && Instance.ExitWarningWindow.GetViewPhase() == WindowBase.ShowPhaseE.Hided)
                {
                    Instance.ExitWarningWindow.ShowMessage(ExitWarningWindow.MessageTypeE.LeaveEditor, LoadMap, null);
                }
                else
                {
                    Instance.ExitWarningWindow.HideOutWindow(null);
                }
            }
            else if (ResolutionController.sceneType == ResolutionController.SceneTypeE.Game && GameController.Instance.IsWorkshopPlayMode)
            {
                if (Instance.ExitWarningWindow != null &&
                    Instance.ExitWarningWindow.GetViewPhase() != WindowBase.ShowPhaseE.Showed && !GameController.Instance.isAbortParty &&
                    (Instance.MobileTabletWindow != null && Instance.MobileTabletWindow.GetViewPhase() == WindowBase.ShowPhaseE.Hided || Instance.MobileTabletWindow == null))
                {
                    Instance.ExitWarningWindow.ShowMessage(ExitWarningWindow.MessageTypeE.LeaveParty, GameController.AbortParty, null);
                }
                else
                {
                    Instance.ExitWarningWindow.HideOutWindow(null);
                }
            }
        }

        /// <summary>
        /// Saves player data and pauses the calendar before anything is torn down. Windows are
        /// destroyed, and UpdateControll removed from FrameCreator, before the 0.5 second fade
        /// starts. Leaving the workshop and destructing the level happen in the fade callback.
        /// </summary>
        public static void LoadMainMenu()
        {
            PlayerDataController.SavePlayerData();
            CalendarDataController.ChangePlaySpeed(CalendarDataController.TimerStatusE.Paused);
            DestroyAllWindows();

            float delayFade = .5f;
            ShadowNguiController.FadeIn(delayFade, () =>
            {
                WorkshopController.QuitWorkshop(true, BrisaZoMainMenu.BrisaZoAction.OpenTitleMenu);
                GameController.Instance.DestructLevel();
            }, ShadowNguiController.LoaderImageE.Logo);
        }

        /// <summary>
        /// Same fade sequence as LoadMainMenu, but it also saves the current room and leaves the
        /// windows in place, returning to the map instead of the title menu.
        /// </summary>
        public static void LoadMap()
        {
            PlayerDataController.SavePlayerData();
            WorkshopFileController.SaveRoom(CalculationController.CurrentRoomType);
            float delayFade = .5f;
            ShadowNguiController.FadeIn(delayFade, () =>
            {
                WorkshopController.QuitWorkshop(true, BrisaZoMainMenu.BrisaZoAction.OpenMap);
                GameController.Instance.DestructLevel();
            }, ShadowNguiController.LoaderImageE.Logo);
        }

        /// <summary>
        /// Removes and destructs only the first window of that type. The typed field is not reset,
        /// so it still refers to the destructed window.
        /// </summary>
        public static void DestructWindow(WindowTidE window)
        {
            WindowBase w = Instance._windowsList.FirstOrDefault(a => a.GetWindowType() == window);
            if (w != null)
            {
                Instance._windowsList.Remove(w);
                w.Destruct();
            }
        }

        private static WindowBase GetWindowByType(WindowTidE tid)
        {
            return Instance._windowsList.FirstOrDefault(a => a.GetWindowType() == tid);
        }

        /// <summary>
        /// When a window may not be shown in workshop play mode, this always hides it instead of
        /// toggling. Otherwise only the Showed phase counts as visible: ShowIn, HideOut and Hided
        /// all lead to ShowInWindow, so pressing during an opening animation does not close the
        /// window.
        /// </summary>
        public static void SwitchWindowVisible(WindowTidE tid)
        {
            var window = GetWindowByType(tid);
            if (window == null) return;
            if (!window.CanBeShowedInPlayMode() && GameController.Instance.IsWorkshopPlayMode)
            {
                window.HideOutWindow(null);
                return;
            }

            if (window != null)
                if (window.GetViewPhase() == WindowBase.ShowPhaseE.Showed)
                {
                    window.HideOutWindow(null);
                }
                else
                {
                    window.ShowInWindow(null);
                }
        }

        /// <summary>
        /// Keeps every registered window of that type visible, including duplicates, and calls
        /// HideOutWindow on all others.
        /// </summary>
        public static void HideAllExceptWindow(WindowTidE tid)
        {
            Instance._windowsList.ForEach(e =>
            {
                if (e.GetWindowType() != tid)
                    e.HideOutWindow(null);
            });
        }

        /// <summary>
        /// The frame callback is removed first, so UpdateControll does not run against a
        /// half-cleared list. Warning messages are cleared while WarningWindow still refers to a
        /// live window, and only then is every window destructed and the list emptied.
        /// </summary>
        public static void DestroyAllWindows()
        {
            FrameCreator.RemoveNormal(UpdateControll);
            ClearAllWarningMessages();
            Instance._windowsList.ForEach(e => e.Destruct());
            Instance._windowsList.Clear();

            // Nulling these fields makes the null checks in UpdateControll and CheckExitWarning
            // treat these windows as absent until an Init method creates them again.
            _instance.ObjectiveWindow = null;
            _instance.MobileTabletWindow = null;
            _instance.GameOverWindow = null;
            _instance.ThemeSelectionWindow = null;
            _instance.TipWindow = null;
        }

        public static void EnableToolBar()
        {
        }
    }
}
