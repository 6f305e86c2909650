/*
 * Places NGUI party icons, indicator icons and a car over a tk2d world map, and keeps them lined
 * up by projecting each world position through the tk2d camera to the screen and back through the
 * NGUI camera. Init must run first: it finds scene objects by tag and child name, builds one
 * PartyIcon per PartyIconType, and registers the per-frame UpdatePosition and InputUpdate with
 * FrameCreator, which Destruct removes. Clicking an icon zooms the tk2d camera toward it and grows
 * the theme selection window out of the icon's spot. Arrow keys or sticks cycle a hover highlight
 * over the currently shown icons, a list UpdateLockedLocation rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.WorldMap;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Holoville.HOTween;
using System;
/// <summary>
/// WorldIconController
/// </summary>
public class WorldIconController
{
    GameObject _worldMapNGUI;
    GameObject _worldMap;
    GameObject _map;
    GameObject _iconPosContainer;
    GameObject _indicatorsContainer;
  
    GameObject _nguiRoot;
    /// <summary>
    /// The next two fields come from the same tagged object: a Unity Camera used for point
    /// projection and the tk2dCamera whose CameraSettings.fieldOfView the zoom tweens drive.
    /// </summary>
    Camera _cameraTk2d;
    tk2dCamera _Tk2dCamera;
    Camera _cameraNgui;
  

    WorldMapCar _car;
    /// <summary>
    /// Subtracted from the starting field of view to get the zoom target, and also multiplies the
    /// camera's x and y offset while zooming in.
    /// </summary>
    const int ZOOM = 10;
    /// <summary>
    /// Passed to HOTween.To as the tween duration, in seconds.
    /// </summary>
    const float ZOOM_SPEED = .8f;
    static readonly WorldIconController _instance = new WorldIconController();
    /// <summary>
    /// Field of view read at Init; every zoom-in target is measured from this value, not from the
    /// current one.
    /// </summary>
    float _start_zoom;

    List<PartyIcon> _partyIconsList;
    List<IndicatorIcon> _indicatorIconsList;
    public static LevelManager.Levels level = LevelManager.Levels.Random;
    /// <summary>
    /// Subset of _partyIconsList that is shown; _currentIconIndex indexes this list, not the full
    /// one.
    /// </summary>
    List<PartyIcon> _partyActiveIconsList = new List<PartyIcon>();
    /// <summary>
    /// Local position of the last clicked icon, where the theme window grows from on show and
    /// shrinks back to on hide.
    /// </summary>
    Vector3 _curPosIcon;
    public static WorldIconController Instance
    {
        get { return _instance; }
    }

    
    int _currentIconIndex;
    /// <summary>
    /// Later steps depend on earlier ones: icons need the container and both cameras, and
    /// UpdateLockedLocation needs the icons, so the order of these calls matters.
    /// </summary>
    public void Init(){
        _partyIconsList = new List<PartyIcon>();
        _indicatorIconsList = new List<IndicatorIcon>();
        _nguiRoot = GameObject.FindGameObjectWithTag("NguiRoot");
        _worldMapNGUI = GOManager.GetChildByName(_nguiRoot, "WorldMapNGUI");
       
        _worldMap = GameObject.FindGameObjectWithTag("WorldMap");
        _map = GOManager.GetChildByName(_worldMap, "Map");
        _iconPosContainer = GOManager.GetChildByName(_map, "IconPosContainer");
        _indicatorsContainer = GOManager.GetChildByName(_map, "IndicatorsContainer");
        _cameraNgui = GOManager.GetChildByName(_nguiRoot, "Camera").GetComponent<Camera>();
       
        _Tk2dCamera = GameObject.FindGameObjectWithTag("tk2dCamera").GetComponent<tk2dCamera>();
        _cameraTk2d = GameObject.FindGameObjectWithTag("tk2dCamera").GetComponent<Camera>();
        GameObject carObj = GOManager.GetChildByName(_map, "CarPosition");


        _car = new WorldMapCar(_worldMapNGUI, carObj);

        // The car clip starts hidden.
        _car.clip.SetActive(false);

        _start_zoom = _Tk2dCamera.CameraSettings.fieldOfView;
        CreatePartyIcons();

        childArray = _iconPosContainer.GetComponentsInChildren<PartyIconType>();
        FrameCreator.AddNormal(UpdatePosition);
        _isInit = true;

        UpdateLockedLocation();
        FrameCreator.AddNormal(InputUpdate);
    }

    bool _isInit;
    public static bool isInit
    {
        get { return _instance._isInit; }
        set { _instance._isInit = value; }
    }

    void InputUpdate()
    {
        // While the mobile tablet or player info window is showing, a Return or arrow key press
        // this frame skips the whole method; gamepad input is not blocked by this check.
        if ((Assets.Scripts.Workshop.WindowsController.Instance.MobileTabletWindow != null && 
            Assets.Scripts.Workshop.WindowsController.Instance.MobileTabletWindow.GetViewPhase() == Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Showed)
            || (Assets.Scripts.Workshop.WindowsController.Instance.PlayerInfoWindow != null &&
            Assets.Scripts.Workshop.WindowsController.Instance.PlayerInfoWindow.GetViewPhase() == Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Showed))
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow))
                return;
        }


        // No navigation while the theme window is absent or already showing, or while the feed
        // window is showing.
        if (Assets.Scripts.Workshop.WindowsController.Instance.ThemeSelectionWindow == null ||
            Assets.Scripts.Workshop.WindowsController.Instance.ThemeSelectionWindow.GetViewPhase() == Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Showed
            || (Assets.Scripts.Workshop.WindowsController.Instance.FeedUIWindow !=null && Assets.Scripts.Workshop.WindowsController.Instance.FeedUIWindow.GetViewPhase() == Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Showed))
            return;

        //r or left -1
        if ((InControl.InputManager.ActiveDevice != null && (InControl.InputManager.ActiveDevice.RightStick.Right.WasPressed || InControl.InputManager.ActiveDevice.LeftStick.Right.WasPressed)) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Left arrow and rightward stick presses both step backward; ChangeHoverButton wraps
            // the index back into range.
            _currentIconIndex--;
            ChangeHoverButton(ref _currentIconIndex);
        }

        //l or right + 1
        if ((InControl.InputManager.ActiveDevice != null && (InControl.InputManager.ActiveDevice.RightStick.Left.WasPressed || InControl.InputManager.ActiveDevice.LeftStick.Left.WasPressed)) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            _currentIconIndex++;
            ChangeHoverButton(ref _currentIconIndex);
        }

        //Action1 Enter
        if ((InControl.InputManager.ActiveDevice != null && InControl.InputManager.ActiveDevice.Action1.WasPressed) || Input.GetKeyDown(KeyCode.Return))
        {
            // Guards against an index past the end after the active list shrinks.
            if (_currentIconIndex < _partyActiveIconsList.Count)
                _partyActiveIconsList[_currentIconIndex].Clip.SendMessage("OnClick", true);
        }
    }

    void DeHoveredAll()
    {
        _partyActiveIconsList.ForEach(e =>
            {
                e.Clip.SendMessage("OnHover", false);
            });
    }

    /// <summary>
    /// Wraps the index at both ends, e.g. with 3 active icons -1 becomes 2 and 3 becomes 0; an
    /// empty list just resets it to 0 and hovers nothing. All icons are unhovered first so only one
    /// stays highlighted.
    /// </summary>
    void ChangeHoverButton(ref int index)
    {			

        if (_partyActiveIconsList.Count == 0)
        {
            index = 0;
            return;
        }

        if (index < 0)
        {
            index = _partyActiveIconsList.Count - 1;
        }
        else if (index > _partyActiveIconsList.Count - 1)
        {
            index = 0;
        }

        DeHoveredAll();
        _partyActiveIconsList[index].Clip.SendMessage("OnHover", true);
    }


    /// <summary>
    /// Unhovers the old active icons before the list is replaced, so none keeps a stale highlight.
    /// </summary>
    public void UpdateLockedLocation()
    {
        DeHoveredAll();
        _HasEnableParty = false;

       
        var autoParties = PlayerDataController.GetPlayerData().GetAutoPartyList();
        var autoIDs = autoParties.Select(auto => auto.RoomId).ToList();
        for (int i = 0; i < _partyIconsList.Count; i++)
        {
            // An icon is shown only when the player's available rooms contain its room id.
            _partyIconsList[i].Show(PlayerDataController.GetPlayerData().GetAvailRoom().Contains(_partyIconsList[i].GetRoomData().id));
            _partyIconsList[i].ShowNewContentLabel(false);
            // Auto-party signs are only updated when some auto party exists, so with none the
            // signs keep their previous state.
            if (autoIDs.Any())
            {
                _partyIconsList[i].AutoPartySign(autoIDs.Contains(_partyIconsList[i].GetRoomData().id));
            }
        }

        // The hover index restarts at the first shown icon after the active list is rebuilt.
        _currentIconIndex = 0;
        _partyActiveIconsList.Clear();
        _partyActiveIconsList.AddRange(_partyIconsList.Where(e => e.GetIsShow()));
        PlayerDataController.GetPlayerData().ClearCondactedAutoPartyList();
        PlayerDataController.Instance.TryProcessAutoParty();
    }

    public void HideAllZones()
    {

    }

    /// <summary>
    /// Works through the singleton, so Init must have run; the car is scaled uniformly on all three
    /// axes.
    /// </summary>
    public static void ScaleFactor(float scale)
    {

        for (int i = 0; i < _instance._partyIconsList.Count; i++)
        {
            _instance._partyIconsList[i].Scale(scale);
        }

        for (int i = 0; i < _instance._indicatorIconsList.Count; i++)
        {
            _instance._indicatorIconsList[i].Scale(scale);
        }

        _instance._car.clip.transform.localScale = new Vector3(scale, scale, scale);
    }
    void CreatePartyIcons()
    {
        PartyIconType[] iconPoses = _iconPosContainer.GetComponentsInChildren<PartyIconType>();
        for (int i = 0; i < iconPoses.Length; i++)
        {
            // partyIcon is declared inside the loop, so each click lambda captures its own icon.
            PartyIcon partyIcon = new PartyIcon(this._worldMapNGUI, iconPoses[i]);
            partyIcon.UpdatePosition(_cameraTk2d, _cameraNgui);
            
            partyIcon.AddClickAction(() => {
                // Stored before ChangeLocation because TweenThemeSelectionWindow reads _curPosIcon
                // as the window's start point.
                _curPosIcon = partyIcon.ClipCachedTransf.localPosition;
                CalendarDataController.SetChoosedDatColor(partyIcon.GetRoomData().dayType);
                ChangeLocation(partyIcon.BackgroundType, partyIcon.GetRoomData().id);
                ZoomInMod(ZOOM, partyIcon.PosCachedTransf.position, ZOOM_SPEED);
				partyIcon.UpdatedeRechargeData(false);
                partyIcon.IsPicked = true;
            });
            partyIcon.UpdatedeRechargeData(false);
            _partyIconsList.Add(partyIcon);
        }
    }

    /// <summary>
    /// Only the first icon with a matching room id is changed; no match does nothing.
    /// </summary>
    public void DecreaseRoomEnegry(int roomId)
    {
        var icons = _partyIconsList.Where(icon => icon.GetRoomData().id == roomId);
        if (icons.Any())
        {
            icons.First().GetRoomChargeData().DecreaseEnergy();
        }
    }

    public void SetAutoParty(int roomId, bool state)
    {
        var icons = _partyIconsList.Where(icon => icon.GetRoomData().id == roomId);
        if (icons.Any())
        {
            icons.First().AutoPartySign(state);
        }
    }

    public void UpdateRoomVisualEnergy()
    {
        _partyIconsList.ForEach(e =>
            {
                e.RefillEnergy();
            });
    }

    /// <summary>
    /// Running tweens on the settings and camera transform are killed first so they don't fight the
    /// new ones; field of view returns to 64 and x, y to 0 while z is kept.
    /// </summary>
    public void ZoomOut(float speed)
    {
        HOTween.Kill(_Tk2dCamera.CameraSettings);
        HOTween.Kill(_cameraTk2d.transform);
        HOTween.To(_Tk2dCamera.CameraSettings,
            speed,
            new TweenParms().Prop("fieldOfView", 64).Ease(EaseType.Linear));

        HOTween.To(_cameraTk2d.transform,
            speed,
            new TweenParms().Prop("localPosition", new Vector3(0,0,_cameraTk2d.transform.localPosition.z)).Ease(EaseType.Linear));
    }

    /// <summary>
    /// Target field of view is _start_zoom minus Zoom, e.g. 60 - 10 = 50.
    /// </summary>
    public void ZoomInMod(float Zoom, Vector3 target, float speed)
    {
        HOTween.Kill(_Tk2dCamera.CameraSettings);
        HOTween.Kill(_cameraTk2d);
        float zoom = _start_zoom - Zoom;
        // The target's screen point is captured once, before the zoom starts, so each update can
        // see how far the target drifts from it.
        Vector3 targetScreen = _cameraTk2d.WorldToScreenPoint(target);
        tk2dCameraSettings _camera_settings = _Tk2dCamera.CameraSettings;
        var _zoom_speed = speed;
        HOTween.To(_camera_settings,
            _zoom_speed, new TweenParms().Prop("fieldOfView", zoom)
            .Ease(EaseType.EaseOutCubic)
            .OnUpdate(delegate
            {
                // Re-projecting the fixed screen point at the new field of view gives where that
                // point now falls in the world; the gap to the target is the drift.
                Vector3 newTargetPos =  _cameraTk2d.ScreenToWorldPoint(targetScreen);
                Vector3 diff = target - newTargetPos;
                diff.z = _cameraTk2d.gameObject.transform.localPosition.z;
                // The drift is scaled by Zoom, e.g. a 0.1 gap with Zoom 10 aims the camera 1.0
                // unit over.
                diff.x = diff.x * Zoom;
                diff.y = diff.y * Zoom;
                // Eases toward the aim by a Time.deltaTime * 2 fraction each update instead of
                // jumping.
                _cameraTk2d.gameObject.transform.localPosition = Vector3.Lerp(_cameraTk2d.gameObject.transform.localPosition, diff, Time.deltaTime * 2f);
            }).OnComplete(delegate
            {
            }));
    }

    

    /// <summary>
    /// Returns the path length as the sum of segment distances, e.g. points at (0,0,0), (3,4,0),
    /// (3,4,2) give 5 + 2 = 7; zero or one waypoint gives 0.
    /// </summary>
    public float DriveToPoint(GameObject point)
    {
        // Any current drive is stopped first so the new path starts from the car's present
        // position.
        _car.StopAndResetDrive();

        List<GameObject> wayPoints = PathMapController.Instance.GetWay(_car.posCachedTransf.gameObject, point);        
        _car.Drive(wayPoints);	
        
        float way = 0;
        for(int i = 1; i < wayPoints.Count; i ++)
        {
            way += Vector3.Distance(wayPoints[i-1].transform.position,wayPoints[i].transform.position);
        }

        return way;     
    }

    /// <summary>
    /// Runs every frame through FrameCreator, keeping overlay icons on their map points as the
    /// camera moves or zooms.
    /// </summary>
    public void UpdatePosition()
    {
        for (int i = 0; i < _partyIconsList.Count; i++)
        {
            _partyIconsList[i].UpdatePosition(_cameraTk2d, _cameraNgui);
        }
        for (int i = 0; i < _indicatorIconsList.Count; i++)
        {
            _indicatorIconsList[i].UpdatePosition(_cameraTk2d, _cameraNgui);
        }
        _car.UpdatePosition(_cameraTk2d, _cameraNgui);
    }

    public Vector3 WorldSpaceToNgui(Vector3 posWorld, Camera cameraTk2d, Camera cameraNgui)
    {
        Vector3 posScreen = cameraTk2d.WorldToScreenPoint(posWorld);
        Vector3 posNgui = cameraNgui.ScreenToWorldPoint(posScreen);
        // Z is flattened to 0 so the result lies on the NGUI plane.
        posNgui.z = 0.0f;
        return posNgui;
    }

    
    void ChangeLocation(ThemeSelectionWindow.BackgroundTypeE locationType,int roomId)
    {
        
        Assets.Scripts.Workshop.WindowsController.Instance.ThemeSelectionWindow.ChangeLocationBackground(locationType,roomId);
        // The background is set before the window opens so it shows the clicked room.
        TweenThemeSelectionWindow(true);
       
    }

    /// <summary>
    /// Both branches run a scale tween and a position tween of 0.35 seconds; OnCompelete fires only
    /// when the scale tween ends.
    /// </summary>
    public void TweenThemeSelectionWindow(bool show, Action OnCompelete = null)
    {
        GameObject gO = Assets.Scripts.Workshop.WindowsController.Instance.ThemeSelectionWindow.GetDragContent().cachedGameObject;
        Vector3 scale = Assets.Scripts.Workshop.WindowsController.Instance.ThemeSelectionWindow.Scale;
        if (show)
        {
            
            // Starts at zero scale on the clicked icon, then grows to the window's Scale while
            // moving to the local origin.
            gO.transform.localScale = new Vector3(0f, 0f, 0f); ;
            gO.transform.localPosition = _curPosIcon;
            HOTween.To(gO.transform, 0.35f, new TweenParms().Prop("localScale", scale).Ease(EaseType.Linear).OnComplete(() =>
            {
                if (OnCompelete != null)
                    OnCompelete();
            }));
            HOTween.To(gO.transform, 0.35f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(() =>
            {
            }));
            Assets.Scripts.Workshop.WindowsController.Instance.ThemeSelectionWindow.ShowInWindow();
            // The calendar is paused while the window is open.
            CalendarDataController.ChangePlaySpeed(CalendarDataController.TimerStatusE.Paused);
        }
        else
        {
            HOTween.To(gO.transform, 0.35f, new TweenParms().Prop("localScale", new Vector3(0f, 0f, 0f)).Ease(EaseType.Linear).OnComplete(() => 
            {
                if (OnCompelete != null)
                    OnCompelete();
            }));
            HOTween.To(gO.transform, 0.35f, new TweenParms().Prop("localPosition", _curPosIcon).Ease(EaseType.Linear).OnComplete(() =>
            {
            }));
            Assets.Scripts.Workshop.WindowsController.Instance.ThemeSelectionWindow.HideOutWindow();
            // Hiding clears the picked state and recharge display on every icon, not just the one
            // clicked.
            _partyIconsList.ForEach(e=> 
            {
                e.IsPicked = false;
                e.UpdatedeRechargeData(false);
            });
        }
        
    }

    public void Destruct()
    {
        // Frame callbacks are removed first so neither runs against the references cleared below;
        // Init must run again before reuse.
        FrameCreator.RemoveNormal(InputUpdate);
        FrameCreator.RemoveNormal(UpdatePosition);
        CalendarDataController.ChangePlaySpeed(CalendarDataController.TimerStatusE.Paused);
        _partyActiveIconsList.Clear();
        _instance._car.Destruct();
        _worldMapNGUI = null;
        _worldMap = null;
        _iconPosContainer = null;
        _partyIconsList.ForEach(e => { e.Destruct(); });
        _partyIconsList.Clear();
    }

    int index;
    PartyIconType[] childArray;
    bool _HasEnableParty;
}
