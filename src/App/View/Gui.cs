/*
 * Switches the game's GUI between full-screen views. Init loads the screen container and creates
 * every screen object. ShowScreen and BackScreen then move between those screens through
 * GetScreen, which maps each ScreenType except None to its static field. The current screen is
 * held in _screenType. Each forward move that keeps the current screen pushes its type onto
 * _prevScrens, and pushes the incoming data onto _prevData. With shadow set, the swap runs inside
 * Shadow.ShowAndHide so it happens under the shade. Init must run before any routing call, because
 * the screen fields start out null.
 */
using UnityEngine;
using App.View.Screens;
using App.View.Interface;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.View.Screens;
using Pathfinding;
using System.Collections.Generic;
using System;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.View;
using Assets.Scripts.View.Menu;
using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Core.FrameManager;
namespace App.View
{
public static  class Gui
  {
    private static GameObject _guiContainer = null;
    private static GameObject _screenContainer = null;
    private static GameObject _windowsContainer = null;
    private static GameObject _messagesContainer = null;
    private static  GameObject _messagesContentContainer = null;   
    /// <summary>
    /// Keys that GetScreen turns into screen objects. None, or any value it does not match, gives
    /// null, and ShowScreenAction then does nothing.
    /// </summary>
    public enum ScreenType
    {
      None,
      TitleScreen,      
      GameScreen,
      GamePauseScreen,
      BoardSceeen,
      BlackScreen,       
      WinScreen,
      WorkshopMainScreen,
      ErrorWindow,
      ConsoleScreen,
      SplashScreen,
      WinRateWindow,
      WinPlayNextWindow
    }

// Game main screens:
    public static   GestureBlock        GestureBlock;             
    public static   GameShadow          Shadow;
    public static   TitleScreen         TitleScrn;    
    public static   GameScreen          GameScrn;    
    public static   GamePauseScreen     GamePauseScrn;    
    public static   SplashScreen        SplashScrn;
    public static   BoardSceeen         BoardScrn;
    public static   BlackScreen         BlackScrn;            
    public static   WinScreen           WinScrn;        
    public static   CutscenesMenu       CutsceneMenu;
    public static   WorkshopMainScreen  WorkshopMainScrn;      
    public static   ErrorWindow         ErrorWindow;
    public static   ConsoleScreen       ConsoleScreen;
    public static   WinRateWindow       WinRateWindow;
    public static   WinPlayNextWindow   WinPlayNextWindow;
    /// <summary>
    /// Type of the screen now shown. It starts as TitleScreen and Init resets it to that, so the
    /// first ShowScreen hides the title screen.
    /// </summary>
    private static ScreenType _screenType = ScreenType.TitleScreen;


    private static TaskExecutor _loader = new TaskExecutor();
    /// <summary>
    /// zIndex is accepted but unused; the screen container stays null if its prefab fails to load.
    /// Each screen takes its own depth.
    /// </summary>
    public static void Init( int zIndex = 0 )
    { 

         
     GameObject go = GOManager.Load("Gui/GuiContainer/ScreenContainer");
     if (go != null)
     {
      _screenContainer = GOManager.Instantiate(go);    
     }

     // Every screen the router can reach is created here from its prefab, with the gesture block
     // and the shade the router and the screens use; a scene load starts them anew.
     GestureBlock = new GestureBlock();
     GestureBlock.Init(0);
     Shadow = new GameShadow();
     Shadow.Init(0);
     TitleScrn = new TitleScreen();
     TitleScrn.Init(0);
     GameScrn = new GameScreen();
     GameScrn.Init(0);
     GamePauseScrn = new GamePauseScreen();
     GamePauseScrn.Init(0);
     SplashScrn = new SplashScreen();
     SplashScrn.Init(0);
     BoardScrn = new BoardSceeen();
     BoardScrn.Init(0);
     BlackScrn = new BlackScreen();
     BlackScrn.Init(0);
     WinScrn = new WinScreen();
     WinScrn.Init(0);
     // CutsceneMenu is not built on its own but read from the title screen, so this must follow
     // TitleScrn.Init. The as-cast yields null if that member is of another type.
     CutsceneMenu = TitleScrn.cutsceneMenu as CutscenesMenu;
     ErrorWindow = new ErrorWindow();
     ErrorWindow.Init(0);
     ConsoleScreen = new ConsoleScreen();
     ConsoleScreen.Init(0);
     InitMainScreens();
     WinPlayNextWindow = new WinPlayNextWindow();
     WinPlayNextWindow.Init(0);
     // Resets routing so a repeated Init starts on the title screen with an empty back stack.
     _screenType = ScreenType.TitleScreen;
     _prevScrens.Clear();
     _prevData.Clear();
     }
    
    public static GameObject WindowsContainer()
    {
      
        return _windowsContainer;
    }

   public static GameObject MessagesContainer()
    {
            return _messagesContainer;
    }

   public static GameObject MessagesContentContainer()
    {
            return _messagesContentContainer;
    }

           public static GameObject ScreenContainer()
    {            
            return _screenContainer;
    }

    /// <summary>
    /// Shared colours as RGBA bytes. These are plain public static fields, so an assignment
    /// anywhere changes what every later reader gets.
    /// </summary>
    public static Color32 GuiTextRed    = new Color32(205, 0, 2, 255);
    public static Color32 GuiTextUltramarine = new Color32(50, 4, 120, 255);
    public static Color32 GuiTextGreen  = new Color32(21, 133, 9, 255);    
    public static Color32 GuiTextBlue   = new Color32(6, 58, 123, 255);
    public static Color32 GuiTextDarkBlue = new Color32(56, 55, 163, 255);
    public static Color32 GuiTextNA   = new Color32(62, 57, 76, 255);
    public static Color32 GuiTextNABG = new Color32(14, 22, 32, 255);


// Popups:

    public static Color32 GuiPupUpBlueShadow = new Color32(1,109,172,255);
    public static Color32 GuiPupUpRedShadow = new Color32(193, 0, 2, 255);
    public static Color32 GuiPupUpYellowShadow = new Color32(158, 126, 18, 255);
    public static Color32 GuiPupUpUltramarineShadow = new Color32(96, 0, 255, 125);
    

 // Screens:
    public static Color32 GuiGamePauseTitleShadow = new Color32(22, 28, 25, 255);
    public static Color32 GuiGamePauseMenuActiveShadow = new Color32(18, 9, 0, 179);
    public static Color32 GuiGamePauseMenu = new Color32(204, 196, 107, 255);
    public static Color32 GuiGamePauseMenuShadow = new Color32(255, 0, 0, 115);

 // Options Screen:
    public static Color32 GuiTextOptionsMain = new Color32(65, 99, 165, 255);
    public static Color32 GuiTextOptionsShadow = new Color32(4, 37, 83, 255);      
    public static Color32 GuiTextOptionsActMain = new Color32(255, 255, 255, 255);
    public static Color32 GuiTextOptionsActShadow = new Color32(4, 37, 83, 255);
     

    /// <summary>
    /// Filled together by ShowScreenAction. BackScreenAction pops only _prevScrens and never reads
    /// _prevData.
    /// </summary>
    private static List<ScreenType> _prevScrens = new List<ScreenType>();
    private static List<object> _prevData = new List<object>();

    public static int counter = 0;

  /// <summary>
  /// Runs a fade in and out at ShadowNguiController's standard speed. Both actions passed to it
  /// have empty bodies.
  /// </summary>
  public static void CompleteLoad()
    {
        Debug.Log("CompleteLoad");
        float time = ShadowNguiController.FADE_INOUT_SPEED;

        ShadowNguiController.FadeInOut (time, new System.Action(CompleteLoadFunction), new System.Action(CompleteLoadFunction2));
    
             
    }

  private static void CompleteLoadFunction()
    {
        

  }

     private static void CompleteLoadFunction2()
    {  

          
    }
   


  
    /// <summary>
    /// With shadow set, the target screen is asked before the shade starts whether it must load
    /// content for data. That flag and its IsCompleteLoadContent check go to Shadow.ShowAndHide,
    /// with the swap as the first action and OnCompleteShow as the second. Example:
    /// ShowScreen(GameScreen) from the title pushes TitleScreen and its data, hides the title,
    /// shows GameScrn and then calls its OnCompleteShow.
    /// </summary>
    public static void ShowScreen(ScreenType nextType, object data = null, bool shadow = true,  bool closeCurrent = false, bool onlyHideCurrent = false)
    {
     if (shadow)
     {       
      ScreenComponent screenData = GetScreen(nextType);
	  Func<bool> callBackInShow = null;          
      bool      isLoadContent = false; 

      if (screenData != null)
        {
        callBackInShow      = screenData.IsCompleteLoadContent;        
        isLoadContent       = screenData.NeedLoadContent(data);
 
        }

        Shadow.ShowAndHide(() => { ShowScreenAction(nextType, data, closeCurrent,  onlyHideCurrent); }, ()=> { 

         // The current screen is looked up when this action runs, not when it is built, so it
         // reaches the screen the swap has just made current.
         ScreenComponent currentScreen =  GetScreen(_screenType);
            if (currentScreen != null)
            {
               currentScreen.OnCompleteShow();
            }
         }, isLoadContent,  callBackInShow);               
     }
     else ShowScreenAction(nextType, data, closeCurrent, onlyHideCurrent);
    }


    /// <summary>
    /// closeCurrent skips the push, so BackScreen will not return to the screen being left.
    /// onlyHideCurrent hides that screen without exit and marks it so that a later back move
    /// restores it with ShowWithOutExit.
    /// </summary>
    private static void ShowScreenAction(ScreenType nextType, object data,  bool closeCurrent = false,  bool onlyHideCurrent = false)
    {
        ScreenComponent currentScreen = GetScreen(_screenType);
        ScreenComponent nextScreen = GetScreen(nextType);
        if (nextScreen != null)
        {
       
            if (!closeCurrent) 
             {  _prevData.Add(data);
                _prevScrens.Add(_screenType);
              }                              
         
            // Stored on the outgoing screen and read by BackScreenAction when it returns to this
            // screen.
            currentScreen.OnlyHide = onlyHideCurrent;

            if (onlyHideCurrent) currentScreen.HideWithOutExit();
            else currentScreen.Hide();

            // _screenType changes before Show, so IsCurrentScreen already reports the new screen
            // during its Show.
            _screenType = nextType;                                                   
            nextScreen.Show(data);
        }
    }

    /// <summary>
    /// Does nothing on an empty stack. Otherwise it peeks at the top type only to ask
    /// NeedLoadContent with no data, then runs BackScreenAction under the shade. No completion
    /// action is passed here, because BackScreenAction queues its own.
    /// </summary>
    public static void BackScreen( bool shadow = true)
    {
        if (_prevScrens.Count == 0) return;

        if (shadow)
        {
            bool isLoadContent = false;
            ScreenComponent screenData = null;
            if (_prevScrens.Count > 0)
            {
                ScreenType backScreenType = _prevScrens[_prevScrens.Count - 1];
                 screenData = GetScreen(backScreenType);
                if (screenData != null)
                {         
                    isLoadContent = screenData.NeedLoadContent();
                }
            }

            Shadow.ShowAndHide(BackScreenAction, null, isLoadContent);
        }
        else   BackScreenAction();                       
    }

    private static void BackScreenAction()
    {

        if (_prevScrens.Count == 0) return;                   
        ScreenType back = _prevScrens[_prevScrens.Count - 1];
        // If the top entry equals the current screen, nothing happens and the entry is not
        // removed.
        if (_screenType != back)
        {
            ScreenComponent currentScreen = GetScreen(_screenType);
            ScreenComponent backScreen   = GetScreen(back);

         
            if (backScreen != null)
            {
                // The top entry is removed; duplicates deeper in the stack stay in place.
                _prevScrens.RemoveAt(_prevScrens.Count - 1);

                _screenType = back;
                currentScreen.Hide();  
                // A screen left with onlyHideCurrent comes back through ShowWithOutExit. Clearing
                // the flag afterwards makes the next return a full Show.
                if (backScreen.OnlyHide) backScreen.ShowWithOutExit();
                else backScreen.Show();
                backScreen.OnlyHide = false;


                // Queued on Shadow on both paths, including when BackScreen was called with shadow
                // false.
                Shadow.AddOnComplete(new System.Action(backScreen.OnCompleteShow));
            
            }


        }
    }
              
    /// <summary>
    /// Only hides the screen. _screenType and the back stack are unchanged, so later calls still
    /// treat the hidden screen as current.
    /// </summary>
    public static void CloseCurrentScreen()
    {
        ScreenComponent currentScreen = GetScreen(_screenType);
        if (currentScreen != null)
        {
           currentScreen.Hide();

        }

       
    }

    /// <summary>
    /// Compares references, so it is true only for the very object GetScreen returns for
    /// _screenType.
    /// </summary>
    public static bool IsCurrentScreen(ScreenComponent screenComp)
    {
        ScreenComponent currentScreen = GetScreen(_screenType);

        return (currentScreen == screenComp) ? true : false;
    }
    
    /// <summary>
    /// Returns the field as it stands, so before Init, or for a screen not yet created, the result
    /// is null.
    /// </summary>
    private static ScreenComponent GetScreen(ScreenType type)
    {
        if (type == ScreenType.TitleScreen) return TitleScrn;
        if (type == ScreenType.GameScreen) return GameScrn;
        if (type == ScreenType.GamePauseScreen) return GamePauseScrn;
        if (type == ScreenType.SplashScreen) return SplashScrn;
        if (type == ScreenType.BoardSceeen) return BoardScrn;
        if (type == ScreenType.BlackScreen) return BlackScrn;
        if (type == ScreenType.WinScreen) return WinScrn;
        if (type == ScreenType.WorkshopMainScreen) return WorkshopMainScrn;        
        if (type == ScreenType.ErrorWindow) return ErrorWindow;       
        if (type == ScreenType.ConsoleScreen) return ConsoleScreen;
        if (type == ScreenType.WinRateWindow) return WinRateWindow;
        if (type == ScreenType.WinPlayNextWindow) return WinPlayNextWindow;
        return null;
    }

    /// <summary>
    /// Creates the workshop screen and the rate window; Init calls it with the other screens.
    /// </summary>
    public static void InitMainScreens()
    {
        WorkshopMainScrn = new WorkshopMainScreen();
        WorkshopMainScrn.Init(0);

        WinRateWindow = new WinRateWindow();
        WinRateWindow.Init(0);

        

    }

    
    public static void HideAll()
    {
      
    }

    /// <summary>
    /// Replays the button-sign animations on each created screen that shows them. The null checks
    /// skip screens that do not exist yet.
    /// </summary>
    public static void UpdateCurrentInputSignAnimation()
    {
        if (TitleScrn != null)
        {
            TitleScrn.PlayCurrentInputSignAnimation();
        }

        if (BoardScrn != null)
        {
            BoardScrn.PlayCurrentInputSignAnimation();
        }

        if (GamePauseScrn != null)
        {
            GamePauseScrn.PlayCurrentInputSignAnimation();
        }

        if (WinScrn != null)
        {
            WinScrn.PlayCurrentInputSignAnimation();
        }

        if (WinScrn != null)
        {
            WinScrn.PlayCurrentInputSignAnimation();
        }

        if (WorkshopMainScrn != null)
        {
            WorkshopMainScrn.PlayCurrentInputSignAnimation();
        }
    }

 
}
}
