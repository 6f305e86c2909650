/*
 * Builds and drives one clickable location marker on the world map. The constructor adds the
 * "WorldMap/MapIconTemplate" prefab under a parent, reads the room's data and the player's charge
 * data for it, wires button callbacks and caches child sprites by name. It then binds the marker
 * to the map zone whose polygon contains it, or else to the nearest zone. Hovering animates the
 * arcs, shows the pop-up and the zone, and previews the energy cost; clicking runs the subscribers
 * unless overheat has locked the icon.
 */
using System;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Utilites.Math;
using Assets.Scripts.Windows;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.WorldMap {
  /// <summary>ХОТспот для перехода по локациям</summary>
  public class PartyIcon : WorldIconBase {
    /// <summary>Типы локаций</summary>
    public enum PartyIconTypeE {
      /// <summary>Типовый дом</summary>
      Home,
      
      Casino,
      Bandits,
      Underground,
      Ranch,
      Airport,
      Yacht,
      Beach,
      Landing,
      Psychedelic,
      OpenAir,
      Studio,
      Luxury,
      Farm,
      DesertOasis,
      PegasCasino,
      VipCruise,
      TropicBeach,
      CozyCamping,
      Stadium,
      CityScene,
      Safari,
      SkyscraperRoof
    }
    
    private ButtonBase _mainButton;
    private bool       isInit;
    private GameObject _arrivedPos;
    private GameObject _rechargeContainer;
    private UILabel    _rechargeTimeLabel;
    private UISprite   _arrowCharge;
    private UISprite   _timerIconL;
    private GameObject _energyContainer;
    private UISprite   _energyGreen;
    private UISprite   _energyMod;
    
    public MapZone MapZone;
    
    private UISprite   _arkLeft;
    private UISprite   _arkRight;
    private UISprite   _arkUp;
    private UISprite   _arkDown;
    private UISprite   _shadow;
    private UISprite   _locker;
    private UISprite   _auto;
    private GameObject _scaleContainer;

    /// <summary>
    /// Subscribers are added and removed only through AddClickAction and DeleteClickAction, and the
    /// event is raised only from ClickAction when the icon is not locked.
    /// </summary>
    private event Action OnClicked;

    public ThemeSelectionWindow.BackgroundTypeE BackgroundType;

    private Sequence arkSeq;

    /// <summary>
    /// Holds the value of the last Locked call, which is driven by IsOverheat in
    /// UpdatedeRechargeData; it decides the click behaviour and is passed to MapZone.ShowZone.
    /// </summary>
    private bool _locked;

    private UISprite             _icon;
    private NewContentLabel      _newContentLabel;
    private MeshRenderer         _zoneMeshRenderer;
    private RoomData             _roomData;
    private RoomChargeData       _roomChargeData;
    public  bool                 IsPicked;

    /// <summary>
    /// Clip must exist before any child lookup, because every sprite below is found by name under
    /// Clip or its "Scale" child.
    /// </summary>
    public PartyIcon(GameObject parent, PartyIconType partyType) {
      _roomData = PartyData.GetRoomData(partyType.Room);

      // place_id is cast straight to the enum, so its numeric values must line up with
      // BackgroundTypeE.
      BackgroundType = (ThemeSelectionWindow.BackgroundTypeE) _roomData.place_id;

      Clip = NGUITools.AddChild(parent, LoadPrefab());
      Clip.name             = _roomData.icon;
      PosCachedTransf       = partyType.transform;
      ClipCachedTransf      = Clip.transform;
      ClipCachedTransf.localPosition = new Vector3(0, 0, 0);
      // The icon starts at zero scale and is therefore not visible; this constructor never scales
      // it up.
      Clip.transform.localScale = new Vector3(0, 0, 0);

      _arrivedPos = partyType.ArrivedPoint;
      // This charge object is the one RefillEnergy later changes in place, so those changes land
      // in the player's data through the same reference.
      _roomChargeData = PlayerDataController.GetPlayerData().GetChargeData(_roomData.id);

      _mainButton = new ButtonBase();
      var collider = Clip.GetComponent<UIButton>();
      _mainButton.Init(collider, ClickAction);
      _mainButton.SetHoverEnter(HoverEnterAction);
      _mainButton.SetHoverExit(HoverExitAction);

      _arkLeft      = GOManager.GetChildByName(Clip, "ArcLeft").GetComponent<UISprite>();
      _arkRight     = GOManager.GetChildByName(Clip, "ArcRight").GetComponent<UISprite>();
      _arkUp        = GOManager.GetChildByName(Clip, "ArcUp").GetComponent<UISprite>();
      _arkDown      = GOManager.GetChildByName(Clip, "ArcDown").GetComponent<UISprite>();
      _scaleContainer = GOManager.GetChildByName(Clip, "Scale");
      _locker       = GOManager.GetChildByName(_scaleContainer, "Locker").GetComponent<UISprite>();
      _auto         = GOManager.GetChildByName(_scaleContainer, "Auto").GetComponent<UISprite>();
      _shadow       = GOManager.GetChildByName(_scaleContainer, "Shadow").GetComponent<UISprite>();

      _rechargeContainer = GOManager.GetChildByName(Clip, "RechargeContainer");
      _timerIconL        = GOManager.GetChildByName(_rechargeContainer, "TimerIconL").GetComponent<UISprite>();
      _arrowCharge       = GOManager.GetChildByName(_timerIconL.gameObject, "Arrow").GetComponent<UISprite>();
      _rechargeTimeLabel = GOManager.GetChildByName(_rechargeContainer, "Label").GetComponent<UILabel>();

      _energyContainer = GOManager.GetChildByName(Clip, "EnergyContainer");
      _energyGreen     = GOManager.GetChildByName(_energyContainer, "EnergyGreen").GetComponent<UISprite>();
      _energyMod       = GOManager.GetChildByName(_energyContainer, "EnergyMod").GetComponent<UISprite>();

      // All arcs and the recharge widgets share the colour of the room's day type, so the icon
      // matches its calendar category.
      var clr = CalendarDay.GetColor(_roomData.dayType);
      
      _arkLeft.color              = clr;
      _arkRight.color             = clr;
      _arkUp.color                = clr;
      _arkDown.color              = clr;
      _arrowCharge.color          = clr;
      _timerIconL.color           = clr;
      _arrowCharge.color          = clr;
      _rechargeTimeLabel.color    = clr;

      _icon         = GOManager.GetChildByName(_scaleContainer.gameObject, "Icon").GetComponent<UISprite>();
      SetSprite(_icon, _roomData.icon);

      _newContentLabel = new NewContentLabel(_scaleContainer);
      // The label sits 75 units above the icon inside the scale container, so it grows along with
      // the hover scale.
      _newContentLabel.SetLocalPosition(new Vector3(0f, 75f, 0f));
      _newContentLabel.SetDepth(4);

      _locker.gameObject.SetActive(false);
      _auto.gameObject.SetActive(false);

      // Инит текущей зоны, для расчета круга
      InitMapZone();

      // isInit is set only after all wiring is done, which is why AddHoverAction does nothing
      // until the constructor has finished.
      isInit = true;
      IsPicked = false;
      UpdatedeRechargeData();
    }

    /// <summary>
    /// Exactly one of the two containers is active: the energy bar when the room is usable, the
    /// recharge countdown when it is overheated. The lock state follows overheat.
    /// </summary>
    public void UpdatedeRechargeData(bool isHover = false) {
      _energyContainer.SetActive(!_roomChargeData.IsOverheat);
      _rechargeContainer.SetActive(_roomChargeData.IsOverheat);

      Locked(_roomChargeData.IsOverheat);

      SetRechargeLabel();

      UpdateEnergyBar(isHover);
    }
    
    private void SetRechargeLabel() {
      // Remaining days are energy_overheat_speed minus CurrentOverHeat, e.g. 5 - 2 gives "3 days".
      // The whole string, number included, goes through Lang.Transl.
      _rechargeTimeLabel.text = Lang.Transl((_roomData.energy_overheat_speed - _roomChargeData.CurrentOverHeat) + " days");
    }

    private void UpdateEnergyBar(bool isHovering) {
      // A picked icon keeps its current bar untouched.
      if(IsPicked) return;
      
      // Bar width points per energy unit on a 0–100 scale, rounded up; e.g. energy_max 4 gives 25.
      float balanceValue = Mathf.Ceil(100/_roomData.energy_max);
      _energyGreen.gameObject.SetActive(true);
      if (isHovering) {
        // The preview shows the level after spending one unit. With CurrentEnergy 3 and 25 points
        // per unit, green is 50 and the mod bar is 75, so the 25-point gap is what blinks.
        var res = Mathf.Floor((_roomChargeData.CurrentEnergy-1) * balanceValue);
        _energyGreen.width = (int) Mathf.Clamp(res, 0, 100);
        _energyMod.width = (int) Mathf.Clamp(_roomChargeData.CurrentEnergy * balanceValue, 0, 100);
        // When no energy would be left, the green part is hidden entirely.
        if(res <= 0) _energyGreen.gameObject.SetActive(false);

        HOTween.Kill(_energyMod);
        // The endless yoyo fade keeps running until the bar is drawn again without hover, which
        // kills it.
        HOTween.To(_energyMod, 0.5f, new TweenParms().Loops(-1, LoopType.Yoyo).Prop("alpha", 0, false));
      }
      else {
        // Without hover both bars show the same current level, and the blink is stopped with full
        // alpha restored.
        _energyGreen.width = (int) Mathf.Clamp(_roomChargeData.CurrentEnergy * balanceValue, 0, 100);
        _energyMod.width = _energyGreen.width;
        HOTween.Kill(_energyMod);
        _energyMod.alpha = 1;
      }
    }

    public void RefillEnergy() {
      // A hidden icon, a full bar or an overheated room does not recharge; the display is only
      // refreshed.
      if (!GetIsShow() || _roomChargeData.CurrentEnergy >= _roomData.energy_max || _roomChargeData.IsOverheat) {
        UpdatedeRechargeData();
        return;
      }

      // A recharge is used up before the bar is animated.
      _roomChargeData.RechargesLeft--;

      _energyMod.color = new Color32(195, 255, 255, 255);

      // One recharge adds 100 / energy_recharge_speed bar points; e.g. speed 4 adds 25.
      float balanceValue = 100/_roomData.energy_recharge_speed;
      // Current energy converted to bar points, e.g. 2 of 4 gives 50.
      float currentPoint = 100 / (_roomData.energy_max) * _roomChargeData.CurrentEnergy;
      _energyMod.width = (int) Mathf.Clamp(currentPoint + balanceValue, 0, 100);
      _energyGreen.width = (int) Mathf.Clamp(currentPoint, 0, 100);
      _energyGreen.alpha = 1f;

      // The added bar points are turned back into energy units: max 4, 25 points gives 4 * 0.01 *
      // 25 = 1.
      _roomChargeData.CurrentEnergy += (_roomData.energy_max * 0.01f) * balanceValue;

      HOTween.Kill(_energyGreen);
      // Green grows over one second up to the mod bar's width. The mod bar, tinted light cyan
      // above, turns red once the tween finishes.
      HOTween.To(_energyGreen, 1.0f, new TweenParms().Prop("width", Mathf.Clamp((int) (currentPoint + balanceValue), 0, 100), false)
        .OnComplete(()=> { _energyMod.color = Color.red; }));
    }

    /// <summary>
    /// A zone is taken from the first polygon that contains the icon's position. If none contains
    /// it, the zone whose clip is closest is used. MapZone stays null only when the zone list is
    /// empty.
    /// </summary>
    private void InitMapZone() {
      foreach (MapZone zone in MapZoneController.GetMapZonesList()) {
        if (MathHelper.IsPointInPolygon4(zone.GetClip(), zone.GetMeshColliderVecs(), PosCachedTransf.position)) {
          MapZone = zone;
          break;
        }
      }

      // Если PartyIcon попал не в зону, то высчитываем ближайшую
      if (MapZone == null) {
        MapZone = MapZoneController.GetMapZonesList()
          .OrderBy(e => Vector3.Distance(e.GetClip().transform.position, PosCachedTransf.position)).FirstOrDefault();
      }
    }

    public void DisablePickCollider(bool state) {
      // The argument becomes the collider's enabled flag directly, so passing true turns picking
      // on.
      Clip.GetComponent<BoxCollider>().enabled = state;
    }
    
    public void SetSprite(UISprite icon, string spriteName) {
      icon.spriteName = spriteName;
      // Resizes the sprite to its native size after the swap.
      icon.MakePixelPerfect();
    }
 
    public void ShowNewContentLabel(bool state) {
      _newContentLabel.Show(state);
    }

    public void Locked(bool state) {
      // When unlocking, the locker is only hidden; its colour and alpha stay as set here.
      _locker.gameObject.SetActive(state);
      if (state) {
        var clr = CalendarDay.GetColor(CalendarDay.ColorE.Closed);
        _locker.alpha = 1f;
        _locker.color = clr;
      }

      _locked = state;
    }

    public void AutoPartySign(bool state) {
      _auto.gameObject.SetActive(state);
    }

    private void TweenArks(bool up) {
      // A new sequence is built on every hover change. All tweens are inserted at time 0, so they
      // run in parallel for 0.5 s.
      arkSeq = new Sequence();
      arkSeq.id = "PartyIcon TweenArks";
      
      if (up) {
        // Hover-in spreads the side arcs to ±29 with a ±3° tilt, raises the top arc to y 77,
        // scales the content to 1.1 and darkens the shadow to 0.75.
        arkSeq.Insert(0, HOTween.To(_arkLeft.transform, 0.5f,
          new TweenParms()
            .Prop("localPosition", new Vector3(-29, _arkLeft.transform.localPosition.y, _arkLeft.transform.localPosition.z))
            .Prop("localRotation", new Vector3(0, 0, 3))
        ));
        arkSeq.Insert(0, HOTween.To(_arkRight.transform, 0.5f,
          new TweenParms()
            .Prop("localPosition", new Vector3(29, _arkRight.transform.localPosition.y, _arkRight.transform.localPosition.z))
            .Prop("localRotation", new Vector3(0, 0, -3))
        ));
        arkSeq.Insert(0, HOTween.To(_arkUp.transform, 0.5f,
          new TweenParms()
            .Prop("localPosition", new Vector3(_arkUp.transform.localPosition.x, 77, _arkUp.transform.localPosition.z))
        ));
        arkSeq.Insert(0, HOTween.To(_scaleContainer.transform, 0.5f,
          new TweenParms()
            .Prop("localScale", new Vector3(1.1f, 1.1f, 1.1f))
        ));
        arkSeq.Insert(0, HOTween.To(_shadow, 0.5f,
          new TweenParms()
            .Prop("alpha", 0.75f)
        ));
      }
      else {
        // Hover-out returns the same widgets to ±26, no tilt, y 71, scale 1 and shadow alpha 0.4.
        arkSeq.Insert(0, HOTween.To(_arkLeft.transform, 0.5f,
          new TweenParms()
            .Prop("localPosition", new Vector3(-26, _arkLeft.transform.localPosition.y, _arkLeft.transform.localPosition.z))
            .Prop("localRotation", new Vector3(0, 0, 0))
        ));
        arkSeq.Insert(0, HOTween.To(_arkRight.transform, 0.5f,
          new TweenParms()
            .Prop("localPosition", new Vector3(26, _arkRight.transform.localPosition.y, _arkRight.transform.localPosition.z))
            .Prop("localRotation", new Vector3(0, 0, 0))
        ));
        arkSeq.Insert(0, HOTween.To(_arkUp.transform, 0.5f,
          new TweenParms()
            .Prop("localPosition", new Vector3(_arkUp.transform.localPosition.x, 71, _arkUp.transform.localPosition.z))
        ));
        arkSeq.Insert(0, HOTween.To(_scaleContainer.transform, 0.5f,
          new TweenParms()
            .Prop("localScale", new Vector3(1, 1, 1))
        ));
        arkSeq.Insert(0, HOTween.To(_shadow, 0.5f,
          new TweenParms()
            .Prop("alpha", 0.4f)
        ));
      }
      
      arkSeq.Play();
    }

    /// <summary>
    /// Reverses everything HoverEnterAction set up: cursor, pop-up, zone highlight, arcs and the
    /// energy preview.
    /// </summary>
    private void HoverExitAction() {
      CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
      if (WindowsController.Instance.PartyPopUpWindow != null) {
        WindowsController.Instance.PartyPopUpWindow.HideOutWindow();
      }
      if (MapZone != null) {
        MapZone.HideZone(); 
      }
      TweenArks(false);
      UpdateEnergyBar(false);
    }

    /// <summary>
    /// The pop-up is placed at the icon's local position, and the zone is highlighted according to
    /// the lock state.
    /// </summary>
    private void HoverEnterAction() {
      CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
      // The zone's crowd points are passed on before the pop-up is shown.
      if (MapZone != null) {
        CalculationController.SetZoneFansDict(MapZone.GetAllCrowdPoints());
      }
      if (WindowsController.Instance.PartyPopUpWindow != null) {
        WindowsController.Instance.PartyPopUpWindow.Show(_roomData, ClipCachedTransf.localPosition);
      }

      if (MapZone != null) {
        MapZone.ShowZone(_locked); 
      }

      TweenArks(true);
      UpdateEnergyBar(true);
    }

    public void SetLable(string str) {
      // The text goes to the main button's label.
      _mainButton.SetLabel(str);
    }

    private void ClickAction() {
      if (!_locked) {
        OnClicked();
      }
      else {
        // Any running pulse is killed and the scale reset first, so repeated clicks do not
        // compound the growth.
        HOTween.Kill(_locker.transform);
        _locker.transform.localScale = Vector3.one;
        // With 2 yoyo loops of 0.25 s, the lock grows to 1.3 and shrinks back once in half a
        // second.
        HOTween.To(_locker.transform, 0.25f, new TweenParms()
          .Prop("localScale", new Vector3(1.3f, 1.3f, 1.3f))
          .Ease(EaseType.EaseInSine).Loops(2, LoopType.Yoyo));
      }
    }
    
    public void AddClickAction(Action action) {
      OnClicked += action;
    }

    public void DeleteClickAction(Action action) {
      OnClicked -= action;
    }

    public GameObject GetArrivedPos() {
      return _arrivedPos;
    }
    
    public GameObject LoadPrefab() {
      // The prefab is loaded again on every call; the result is null if the resource is not a
      // GameObject.
      return Resources.Load("WorldMap/MapIconTemplate") as GameObject;
    }

    public RoomData GetRoomData() {
      return _roomData;
    }
    
    public RoomChargeData GetRoomChargeData() {
      return _roomChargeData;
    }

    /// <summary>Добавить действие при зафиксировании курсора на иконке</summary>
    public void AddHoverAction(Action action) {
      // Null actions are ignored, and so is any call made before the constructor has finished.
      if (action != null && isInit) {
        _mainButton.SetHoverEnter(action);
      }
    }

    /// <summary>
    /// Disposes the main button and drops the cached references; after this, methods that use the
    /// cleared fields must not be called.
    /// </summary>
    public override void Destruct() {
      _arrivedPos = null;
      MapZone = null;
      _mainButton.Destruct();
      _arkLeft = null;
      _arkRight = null;
      _arkUp = null;
      _arkDown = null;
      _shadow = null;
      _locker = null;
      _scaleContainer = null;
      _rechargeContainer = null;
      _arrowCharge = null;
      _rechargeTimeLabel = null;
      _energyContainer = null;
      _energyGreen = null;
      _energyMod = null;
      arkSeq = null;
      _icon = null;
      _newContentLabel = null;
      _zoneMeshRenderer = null;
      _roomData = null;
    }
  }
}
