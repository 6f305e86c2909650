/*
 * Wraps one workshop scroll-list entry built from a UI clip. It caches the clip's children, label
 * and button, shows up to three mod icons and a price label from party item data, and on click
 * either enters wall or floor construction, swaps the level background, or spawns items. Spawning
 * checks cash and electricity, registers a player item, then walks the item container and its
 * descendants, turning spawner components into edit items parented under workshop roots, and may
 * start dragging them. The constructor calls Init before InitMods. SetPartyItem and the price
 * label update do nothing until Init has finished, and Destruct clears what Init set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.FloorManager;
using Assets.Scripts.Workshop.LevelManagement;
using Assets.Scripts.Workshop.WallsManager;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;
using Object = UnityEngine.Object;

public class ScrollItemBase
{
    /// <summary>
    /// Category of the entry; ClickAction and ConvertClipToItem branch on it, and it stays
    /// DecorationsItem until SetType changes it.
    /// </summary>
    public enum ItemTypeE
    {
        Unidentified,
        UsableObjectItem,
        NodeItem,
        NpcSpawnerItem,
        DecorationsItem,
        BackgroundItem,
        WallItem,
        FloorItem
    }

    public GameObject Clip;
    private UILabel _label;

    public GameObject ItemContainer;
    public GameObject IconContainer;
    public SpawnerTarget SpawnerTarget;
    public SpawnerObject SpawnerObjComp;
    public SpawnerNpc SpawnerNpcComp;
    public WorkshopBackgroundMono BackgroundComp;
    public WallItemConstructor WallComp;

    public bool Locked;

    /// <summary>
    /// Decides whether freshly spawned items are handed to the drag controller; SpawnItem sets it
    /// from its argument and ConvertClipToItem forces it false for wall and floor entries.
    /// </summary>
    private bool _dragOnCreate = true;
    private ItemTypeE _itemType = ItemTypeE.DecorationsItem;
    /// <summary>
    /// Fixed pool of three mod icons made by InitMods; SetMods fills only icons whose type is None.
    /// </summary>
    private readonly List<ModsController.ModIcon> _modsList = new List<ModsController.ModIcon>();
    /// <summary>
    /// Bookmark groups read in Init from the item container's WorkshopSelectorObject; stays an
    /// empty list when that component is absent.
    /// </summary>
    private List<WorkshopSelectorObject.TypeGroupE> _bookmarkType = new List<WorkshopSelectorObject.TypeGroupE>();
    /// <summary>
    /// Set true at the end of Init and false in Destruct; SetPartyItem and
    /// UpdateLaberAccordingToPriceAndCount return early while it is false.
    /// </summary>
    private bool _isInit = false;
    private ButtonBase _button = new ButtonBase();

    public bool IsIngameItem;

    private PartyItemData partyItem;
    public Transform scrollContrainer;

    /// <summary>
    /// Id returned by PlayerItemDataController.AddItem for the latest spawn, or 0 when there is no
    /// party item; every item from that spawn receives it.
    /// </summary>
    public int createdItemId;
    public int Width;
    private UIGrid _gridMods;
    private UIWidget _widgetMods;

    /// <summary>
    /// Init caches the clip's children and binds the button, then InitMods builds the mod icons
    /// under the "Mods" child.
    /// </summary>
    public ScrollItemBase(GameObject clip)
    {
        Init(clip);
        InitMods();
    }

    /// <summary>
    /// Stores the data even before Init, but refreshes mods, price label and hover handlers only
    /// once initialised. Positive mods are placed first, then negative ones go into icons whose
    /// type is still None.
    /// </summary>
    public void SetPartyItem(PartyItemData item)
    {
        partyItem = item;
        if (!_isInit)
        {
            return;
        }

        HideAllMods();
        SetMods(partyItem.positive, false);
        SetMods(partyItem.negative, true);
        UpdateLaberAccordingToPriceAndCount();

        _button.SetHoverEnter(() => SetHoverEnter());
        _button.SetHoverExit(SetHoverExit);
    }

    /// <summary>
    /// Hides the item pop-up and any hint; returns at once when the tool selector window is not
    /// open.
    /// </summary>
    public void SetHoverExit()
    {
        if (WindowsController.Instance.ToolSelectorGameWindow == null)
        {
            return;
        }

        WindowsController.Instance.ToolSelectorGameWindow.popUpItem.Show(false);
        WindowsController.Instance.HintUniversalWindow.HideHint();
    }
    
    /// <summary>
    /// Places the pop-up 50 units right and up from the clip, shifted by the scroll container's
    /// local position; a clip at (100, 0) in a container at (0, -20) puts it at (150, 30).
    /// </summary>
    public void SetHoverEnter(bool isInput = false)
    {
        if (WindowsController.Instance.ToolSelectorGameWindow == null)
        {
            return;
        }

        WindowsController.Instance.ToolSelectorGameWindow.popUpItem.SetPartyItemData(partyItem);
        WindowsController.Instance.ToolSelectorGameWindow.popUpItem.SetLocalPosition(
            Clip.transform.localPosition + new Vector3(50, 50) + this.scrollContrainer.localPosition);
        WindowsController.Instance.ToolSelectorGameWindow.popUpItem.Show();
    }

    /// <summary>
    /// Both components come from the same "Mods" child; three icons are instantiated from the
    /// loaded prefab as children of that grid.
    /// </summary>
    public void InitMods()
    {
        _gridMods = GOManager.GetChildByName(Clip, "Mods").GetComponent<UIGrid>();
        _widgetMods = GOManager.GetChildByName(Clip, "Mods").GetComponent<UIWidget>();
        var res = (GameObject) Resources.Load("Windows/ThemeSelectionWindow/Mod");
        for (var i = 0; i < 3; i++)
        {
            var modIcon = new ModsController.ModIcon(NGUITools.AddChild(_gridMods.gameObject, res), false, false);
            _modsList.Add(modIcon);
        }
    }

    /// <summary>
    /// Only deactivates the icons; their types are left as they were.
    /// </summary>
    public void HideAllMods()
    {
        _modsList.ForEach(e => e.SetActive(false));
    }

    /// <summary>
    /// Splits a slash-separated list and trims each entry, then assigns entries in order to icons
    /// whose type is None, stopping when either runs out; "A / B" with three free icons fills two.
    /// An entry that parses to StatusModE.Shit leaves its icon untouched. The grid is repositioned
    /// afterwards so the visible icons line up.
    /// </summary>
    public void SetMods(string modStr, bool isNegative)
    {
        var modsData = modStr.Split('/');
        for (var i = 0; i < modsData.Length; i++)
        {
            modsData[i] = modsData[i].Trim();
        }

        var temp = _modsList.Where(e => e.type == NpcStatusDataController.StatusModE.None).ToList();
        for (var i = 0; i < modsData.Length && i < temp.Count; i++)
        {
            var newType = NpcModController.getModFromString(modsData[i]);
            if (newType != NpcStatusDataController.StatusModE.Shit)
            {
                temp[i].SetActive(true);
                temp[i].SetIsNegative(isNegative);
                temp[i].SetInvert(true);
                temp[i].SetType(newType);
                temp[i].ShowHint(true);
            }
        }

        _gridMods.Reposition();
    }

    public PartyItemData GetPartyItem()
    {
        return partyItem;
    }

    /// <summary>
    /// A null clip leaves the entry uninitialised. Otherwise it caches the "Item", "IconType" and
    /// "Label" children, shrinks the type icon to 70 percent, reads the sprite width and bookmarks,
    /// and binds ClickAction to the button. UpdateScrollItemToType is called last, after _isInit is
    /// already true.
    /// </summary>
    public void Init(GameObject clip)
    {
        if (clip == null)
        {
            return;
        }

        Clip = clip;
        var btn = clip.GetComponent<UIButton>();
        ItemContainer = GOManager.GetChildByName(clip, "Item");
        IconContainer = GOManager.GetChildByName(clip, "IconType");
        if (IconContainer != null)
        {
            IconContainer.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        }

        _label = GOManager.GetChildByName(clip, "Label").GetComponent<UILabel>();

        Width = clip.GetComponent<UISprite>().width;

        var sle = ItemContainer.GetComponent<WorkshopSelectorObject>();
        if (sle != null)
        {
            _bookmarkType = sle.listGroup;
        }

        _button.Init(btn, ClickAction, "button");
        _isInit = true;

        WorkshopScrollItemController.UpdateScrollItemToType(this);
    }

    #region API

    public List<WorkshopSelectorObject.TypeGroupE> GetBookmarksList()
    {
        return _bookmarkType;
    }

    public ItemTypeE GetItemType()
    {
        return _itemType;
    }

    public string GetName()
    {
        return _label.text;
    }

    /// <summary>
    /// The new entry is built from an instantiated copy of the clip, so it runs Init and InitMods
    /// on its own; the party item and locked state are not copied here.
    /// </summary>
    public ScrollItemBase GetCopy()
    {
        var temp = new ScrollItemBase(Object.Instantiate(Clip));
        return temp;
    }

    public void SetType(ItemTypeE type)
    {
        _itemType = type;
    }

    public void SetLabel(string text)
    {
        _label.text = text;
    }

    public void SetLabel(string text, Color32 color)
    {
        SetLabel(text);
        _label.color = color;
    }

    #endregion

    #region Mouse action

    /// <summary>
    /// Closes the context menu first. Wall and floor entries switch input into their construction
    /// mode and pass this entry as the sample, background entries change the level background, and
    /// every other type spawns items with default arguments.
    /// </summary>
    public void ClickAction()
    {
        WindowsController.HideWindow(WindowsController.WindowTidE.ContexMenu);
        if (_itemType == ItemTypeE.WallItem)
        {
            WorkshopInputController.EnterWallConstructMode(true);
            WallConstructorController.SetWallSample(this);
            return;
        }

        if (_itemType == ItemTypeE.FloorItem)
        {
            WorkshopInputController.EnterFloorConstructMode(true);
            FloorConstructController.SetFloorSample(this);
            return;
        }

        if (_itemType == ItemTypeE.BackgroundItem)
        {
            ChangeBackground();
        }
        else
        {
            SpawnItem();
        }
    }

    private void ChangeBackground()
    {
        BrisazoWorkshop.ChangeBackground(BackgroundComp.LevelTid);
    }

    #endregion

    /// <summary>
    /// Asks the electricity bar whether it can take the negated amount and flashes an alert when it
    /// cannot; with no bar window the check passes.
    /// </summary>
    private bool IsEnoughElectricity(int val)
    {
        if (WindowsController.Instance.ElectricityBarWindow != null)
        {
            var res = WindowsController.Instance.ElectricityBarWindow.IsEnoughElectricity(-val);
            if (!res)
            {
                WindowsController.Instance.ElectricityBarWindow.Alert();
            }
            return res;
        }
        return true;
    }

    #region before

    /// <summary>
    /// Clears any drag copy and the selection, then returns an empty list when the party item costs
    /// more than the player's cash or needs more electricity than is available; a cost of 50 with
    /// cash of 50 still proceeds. Each spawned item is marked newly created, and newly purchased
    /// unless it is a gift, takes the player item id, and starts its animation on a timer. A
    /// non-empty result is cached as last spawned, registered as edit items, and dragged if
    /// requested.
    /// </summary>
    public List<WorkshopEditItem> SpawnItem(bool dragOnComplete = true, bool spawnChilds = true, bool isGift = false)
    {
        var list = new List<WorkshopEditItem>();
        WorkshopInputController.DeleteItemDragCopy();
        WorkshopController.DeselectAll(false);

        _dragOnCreate = dragOnComplete;
        if (partyItem != null)
        {
            if (partyItem.cost > PlayerDataController.GetCashCnt() || !IsEnoughElectricity(partyItem.useElectricity))
            {
                return list;
            }
        }

        // Reset so that items spawned without party data carry id 0 rather than the previous
        // spawn's id.
        createdItemId = 0;

        if (partyItem != null)
        {
            createdItemId = PlayerItemDataController.AddItem(partyItem);
        }

        list.AddRange(Spawnchilds(ItemContainer.gameObject));

        if (list.Count > 0)
        {
            list.ForEach(e =>
            {
                e.GetData().IsIngameItem = IsIngameItem;
                e.GetData().IsNewlyCreated = true;
                if (!isGift)
                {
                    e.GetData().IsNewlyPurchased = true;
                }

                e.GetData().UpdateSpawnerData();
                e.GetData().UpdatePlayerItemID(createdItemId);

                if (e.GetData().UobjRef != null)
                {
                    e.GetData().UobjRef.UpdatePlayerItemData();
                    e.GetData().UobjRef.AddTimer(1, () => e.GetData().UobjRef.ChangeAnimation(true));
                }

                UpdateItemLabel(e);
            });

            WorkshopController.AddToLastSpawnedCache(this);
            WorkshopController.AddNewEditItem(list);
            if (_dragOnCreate)
            {
                WorkshopInputController.DragNewObject(list);
            }
        }

        // Depth is reset to 0 on every returned item, after any drag has already begun.
        list.ForEach(e => { e.ChangeDepth(0); });

        return list;
    }

    /// <summary>
    /// Only entries bookmarked under Items that also have a SpawnerObjComp copy the scroll label
    /// text onto the spawned clip's tk2d label and its "Shadow" child.
    /// </summary>
    private void UpdateItemLabel(WorkshopEditItem item)
    {
        if (_bookmarkType.Contains(WorkshopSelectorObject.TypeGroupE.Items))
        {
            var temp = GOManager.GetChildByName(item.Clip, "Label").GetComponent<tk2dTextMesh>();
            if (temp != null && SpawnerObjComp != null)
            {
                temp.gameObject.SetActive(true);
                var temp1 = GOManager.GetChildByName(temp.gameObject, "Shadow").GetComponent<tk2dTextMesh>();
                temp.text = _label.text;
                temp1.text = _label.text;
            }
        }
    }

    /// <summary>
    /// The passed clip is converted without an offset; then each child of ItemContainer and all of
    /// its descendants are converted with one, and those results follow the root's in the returned
    /// list.
    /// </summary>
    private List<WorkshopEditItem> Spawnchilds(GameObject clip)
    {
        var list = new List<WorkshopEditItem>();
        ConvertClipToItem(clip, ref list);

        var subList = new List<WorkshopEditItem>();

        foreach (Transform a in ItemContainer.transform)
        {
            ConvertChilds(a.gameObject, ref subList);
        }

        list.AddRange(subList);

        return list;
    }

    /// <summary>
    /// Depth-first: a node is converted before any of its children.
    /// </summary>
    private void ConvertChilds(GameObject clip, ref List<WorkshopEditItem> list)
    {
        ConvertClipToItem(clip.gameObject, ref list, true);
        foreach (Transform a in clip.transform)
        {
            ConvertChilds(a.gameObject, ref list);
        }
    }

    /// <summary>
    /// While WallComp is set, every visited object takes the wall path with its own
    /// WallItemConstructor. Otherwise one object can yield up to three items, one per spawner kind.
    /// Failed conversions come back as null and are dropped. With setOffset, each item is offset by
    /// minus the object's local position, so a child at (2, 3) gets (-2, -3).
    /// </summary>
    private void ConvertClipToItem(GameObject obj, ref List<WorkshopEditItem> list, bool setOffset = false)
    {
        var spawnerTarget = obj.GetComponent<SpawnerTarget>();
        var spawnerObject = obj.GetComponent<SpawnerObject>();
        var spawnerNpc = obj.GetComponent<SpawnerNpc>();
        var spawnerWall = obj.GetComponent<WallItemConstructor>();

        var subList = new List<WorkshopEditItem>();
        if (_itemType == ItemTypeE.WallItem || _itemType == ItemTypeE.FloorItem)
        {
            _dragOnCreate = false;
        }

        if (WallComp != null)
        {
            subList.Add(WallCompToItem(spawnerWall));
        }
        else
        {
            if (spawnerTarget != null)
            {
                subList.Add(TargetSpawnerToItem(spawnerTarget));
            }

            if (spawnerObject != null)
            {
                subList.Add(UObjectSpawnerToItem(spawnerObject));
            }

            if (spawnerNpc != null)
            {
                subList.Add(NpcSpawnerToItem(spawnerNpc));
            }

        }

        subList.RemoveAll(e => e == null);

        if (setOffset)
        {
            subList.ForEach(e => { e.SetOffsetPos(-obj.transform.localPosition); });
        }

        list.AddRange(subList);
    }

    private WorkshopEditItem TargetSpawnerToItem(SpawnerTarget src)
    {
        // Name is saved into NameType before the spawn cycle and copied back from it afterwards.
        src.NameType = src.Name;
        var item = src.ActivateSpawnCycle(true).FirstOrDefault();

        src.Name = src.NameType;
        // A failed spawn returns null, and the caller leaves that null out of its list.
        if (item == null || item.gameObject == null)
        {
            return null;
        }

        // Only the first spawned object is wrapped; it is placed under NodesRoot and its Z is set.
        var clip = new WorkshopEditItem(item.gameObject, this);
        GOManager.SetParent(WorkshopController.Instance.NodesRoot, clip.Clip, false);
        GOManager.SetZ(clip.Clip);
        return clip;
    }

    private WorkshopEditItem UObjectSpawnerToItem(SpawnerObject src)
    {
        // Only the first spawned object is used; an empty result, or a first object with no clip,
        // gives null. The item is placed under ObjectRoot.
        var uobjs = src.ActivateSpawnCycle();
        if (uobjs == null || uobjs.Count <= 0)
        {
            return null;
        }

        var source = uobjs.FirstOrDefault();
        if (source == null || source.Clip == null)
        {
            return null;
        }

        var item = new WorkshopEditItem(source.Clip, this);
        GOManager.SetParent(WorkshopController.Instance.ObjectRoot, item.Clip, false);
        GOManager.SetZ(item.Clip);
        return item;
    }

    private WorkshopEditItem NpcSpawnerToItem(SpawnerNpc src)
    {
        // The spawner component is converted to data and a new NPC spawner is created from it; its
        // workshop layer is shown and it is placed under NpcRoot.
        var spawnerNpc = SpawnerController.CreateNpcSpawner(SpawnerConverterController.ConvertSpawnerNpc(src));
        if (spawnerNpc == null)
        {
            return null;
        }

        var item = new WorkshopEditItem(spawnerNpc.gameObject, this);
        spawnerNpc.ShowWsLayer(true);
        GOManager.SetParent(WorkshopController.Instance.NpcRoot, item.Clip, false);
        GOManager.SetZ(item.Clip);
        return item;
    }

    /// <summary>
    /// Left and Right directions spawn from the Horizotnal spawner, every other direction from
    /// Vertical. The spawned object's construct data then takes dimensions, flips, direction and
    /// position from WallComp rather than from the argument. It is marked as a wall anchored
    /// lower-left and applied before the clip is parented under ObjectRoot.
    /// </summary>
    public WorkshopEditItem WallCompToItem(WallItemConstructor wallItem)
    {
        UObjectBase source = null;
        if (wallItem.WallData.Direction == WallItemData.DirectionE.Left
            || wallItem.WallData.Direction == WallItemData.DirectionE.Right)
        {
            source = wallItem.Horizotnal.ActivateSpawnCycle().FirstOrDefault();
        }
        else
        {
            source = wallItem.Vertical.ActivateSpawnCycle().FirstOrDefault();
        }

        if (source == null || source.Clip == null)
        {
            return null;
        }

        var item = new WorkshopEditItem(source.Clip, this);

        var constructData = item.GetData().UobjRef.GetSpawnerData().ConstuctData;
        constructData.Dimensions = WallComp.WallData.Dimmensions;
        constructData.FlipX = WallComp.WallData.FlipX;
        constructData.FlipY = WallComp.WallData.FlipY;
        constructData.WallDirection = WallComp.WallData.Direction;
        constructData.IsWall = true;
        constructData.Anchor = tk2dBaseSprite.Anchor.LowerLeft;
        // Keeps the clip's current z, so only x and y come from the wall data.
        item.Clip.transform.position = new Vector3(WallComp.WallData.Position.x, WallComp.WallData.Position.y, item.Clip.transform.position.z);
        
        ConstructorController.ApplyData(item.Clip, constructData);
        GOManager.SetParent(WorkshopController.Instance.ObjectRoot, item.Clip, false);
        GOManager.SetZ(item.Clip);

        return item;
    }

    #endregion

    public void SetLocked(bool state)
    {
        Locked = state;
    }

    /// <summary>
    /// Unbinds the button, destroys the clip and drops the cached references; clearing _isInit
    /// stops later party and label updates.
    /// </summary>
    public void Destruct()
    {
        _button.Destruct();
        _isInit = false;
        Object.Destroy(Clip);
        Clip = null;
        ItemContainer = null;
        _label = null;
    }

    /// <summary>
    /// The price is the party item cost adjusted by the day event named by the item's fnc plus
    /// "Cost"; fnc "Bar" parses "BarCost". A party item must already be set. The label shows "$"
    /// and the price in white, turning red when the price exceeds the player's cash.
    /// </summary>
    public void UpdateLaberAccordingToPriceAndCount()
    {
        if (!_isInit)
        {
            return;
        }

        var cBase = new Color32(255, 255, 255, 255);
        var cRed = new Color32(255, 0, 0, 255);
        var price = DayEventsController.ProcessValueByDay(partyItem.cost,
            (DayEventsController.DayEventType) Enum.Parse(typeof(DayEventsController.DayEventType),
                partyItem.fnc + "Cost"));
        
        SetLabel("$" + price, cBase);
        if (price > PlayerDataController.GetCashCnt())
        {
            SetLabel("$" + price, cRed);
        }
    }
}
