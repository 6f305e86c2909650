/*
 * Creates the tool bar window under the NGUI root with five SlotButtons: slot 0 electricity, slot
 * 1 food, and the rest filled in order with the non-None persons from PartyData.WinScreenData.
 * InputUpdate runs every normal frame while a Person slot is selected. Right click deselects, left
 * click on open ground sends the person to that point through ActivatePerson, and the cursor shows
 * a target or a red cross depending on IsMouseHit. ActivatePerson shows a marker at the point and
 * hides it again after a pause on _taskManager. SetTriggers reports the party's person types to
 * the quest controller, and Destruct unregisters the frame callback and tears down every slot.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ToolWindow : WindowBase
{


    public enum IconE
    {
        Сar,
        Food,
        Guard,
        Lightning,
        Masks
    }



    /// <summary>
    /// Holds the window's slots: index 0 is electricity, index 1 is food, and indexes 2 and up are
    /// persons.
    /// </summary>
    private List<SlotButton> _slotButtonList = new List<SlotButton>();
    private UIGrid _grid;

    /// <summary>
    /// The target most recently created by ActivatePerson.
    /// </summary>
    public TargetMono activePoint;

    private GameObject _activePointGO;
    private TaskExecutor _taskManager;
    private SlotButton.SlotTypeE _currentSlotType;

    /// <summary>
    /// Incremented on each successful LockedPersonButton call and compared with the number of
    /// Person slots in HasUnusedPersons.
    /// </summary>
    private int _usedPersonsCount;

    public ToolWindow() { }

    /// <summary>
    /// Builds the slots first, then copies the NPC spot into a marker parented to the GUI container
    /// and hidden until a person is targeted. It also registers InputUpdate as a normal frame
    /// callback, which Destruct removes.
    /// </summary>
    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/ToolWindow/ToolWindow")).GetComponent<UIPanel>();

        base.Init(panel, windowtid);

        _grid = GOManager.GetChildByName(DragContent.gameObject, "Grid").GetComponent<UIGrid>();

        InitSlots();

        _activePointGO = GameObject.Instantiate(NpcCompsFarm.Instance.NpcSpot).gameObject;

        WorkshopController.Instance.GuiContainer.SetParent(_activePointGO, true);
        _activePointGO.gameObject.SetActive(false);

        _taskManager = new TaskExecutor();
        FrameCreator.AddNormal(InputUpdate);

        SetPosition(new Vector2(0, -475));

        return this;
    }

    /// <summary>
    /// Returns the first selected slot, or null when none is selected.
    /// </summary>
    public SlotButton GetSelectedButton()
    {
        return _slotButtonList.Find(e => e.isSelected);
    }

    public void SetCurrentSlotType(SlotButton.SlotTypeE type)
    {
        _currentSlotType = type;
    }

    public SlotButton.SlotTypeE GetCurrentSlotType()
    {
        return _currentSlotType;
    }

    /// <summary>
    /// Runs the same path as a click, but only once the window is fully shown. The index must be
    /// within the five slots.
    /// </summary>
    public void SelectSlot(int index)
    {
        if (GetViewPhase() == ShowPhaseE.Showed)
        {
            _slotButtonList[index].ButtonClickAction();
        }
    }

    /// <summary>
    /// j counts the filled person slots, so None entries leave no gaps, while the sprite name is
    /// taken at the same index i as the type. For example, the types [None, A, B] put A in slot 2
    /// with sprite 1 and B in slot 3 with sprite 2. Only three non-None entries fit after the two
    /// fixed slots.
    /// </summary>
    private void InitSlots()
    {
        _slotButtonList.Clear();
        for (int a = 0; a < 5; a++)
        {
            var v = new SlotButton(_grid.gameObject, this);
            v.clip.transform.localPosition = new Vector3(a, 0, 0);
            _slotButtonList.Add(v);
        }

        _grid.Reposition();

        _slotButtonList[0].SetSlotType(SlotButton.SlotTypeE.Electricity);
        _slotButtonList[0].SetSprite("lightningSign_HD");
        _slotButtonList[0].SetIcon("Lightning");

        _slotButtonList[1].SetSlotType(SlotButton.SlotTypeE.Food);
        _slotButtonList[1].SetSprite("waiter08");
        _slotButtonList[1].SetIcon("Food");

        if (PartyData.WinScreenData != null)
        {
            var l = PartyData.WinScreenData.PersonTypeList.ConvertAll(e => (int)e).ToList();

            for (int i = 0, j = 0; i < l.Count; i++)
            {
                if (l[i] != (int)ThemeSelectionWindow.PersonTypeE.None)
                {
                    _slotButtonList[j + 2].SetSlotType(SlotButton.SlotTypeE.Person);

                    _slotButtonList[j + 2].SetData(l[i]);
                    _slotButtonList[j + 2].SetSprite(PartyData.WinScreenData.PersonsSpriteNameList[i]);
                    j++;
                }
            }
        }
    }

    /// <summary>
    /// Per type, a value of 1 is reported for each matching category. After the loop, each category
    /// that never matched gets a 0 report with the last argument true. The numeric cases are
    /// compared as raw type values alongside the named ones.
    /// </summary>
    public void SetTriggers()
    {
        if (PartyData.WinScreenData == null)
            return;

        var types = PartyData.WinScreenData.PersonTypeList.ConvertAll(e => (int)e).ToList();
        int noneTypeCount = 0;
        bool checkNoSec = false;
        bool checkNoShow = false;
        bool checkPerformerCount = false;
        bool checkOnlySecurityBarmen = false;

        foreach (var type in types)
        {
            if (type == (int)ThemeSelectionWindow.PersonTypeE.None)
                noneTypeCount++;

            switch (type)
            {
                case (int)ThemeSelectionWindow.PersonTypeE.Security:
                case (int)ThemeSelectionWindow.PersonTypeE.Darius:
                case 49:
                case 50:
                    QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.NoSecurity, 1, false, false);
                    checkNoSec = true;
                    break;
            }

            if (type == (int)ThemeSelectionWindow.PersonTypeE.BarmanShow)
            {
                QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.BarmenCount, 1, false, false);
            }

            switch (type)
            {
                case 1:
                case 21:
                case 22:
                case 25:
                case 27:
                case 28:
                case 29:
                case 30:
                    QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.PerformerCount, 1, false, false);
                    checkPerformerCount = true;
                    break;
            }

            // Every type outside Security, BarmanShow and Darius lands in default, including None,
            // so None entries also report OnlySecurityBarmen.
            switch (type)
            {
                case (int)ThemeSelectionWindow.PersonTypeE.Security:
                case (int)ThemeSelectionWindow.PersonTypeE.BarmanShow:
                case (int)ThemeSelectionWindow.PersonTypeE.Darius:
                    break;
                default:
                    QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.OnlySecurityBarmen, 1, false, false);
                    checkOnlySecurityBarmen = true;
                    break;
            }

            if (type == (int)ThemeSelectionWindow.PersonTypeE.BikerGoon)
            {
                QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.BikerCount, 1, false, false);
            }

            // NoShow has no per-type report; this flag only suppresses the 0 report after the
            // loop.
            if (type == 1 ||
                type == 2 ||
                type == 5 ||
                type == 7 ||
                type >= 14 && type < 45 ||
                type == (int)ThemeSelectionWindow.PersonTypeE.BarmanShow ||
                type == (int)ThemeSelectionWindow.PersonTypeE.BikerGoon ||
                type == 48)
            {
                checkNoShow = true;
            }
        }


        if (!checkNoSec)
        {
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.NoSecurity, 0, false, true);
        }

        if (!checkNoShow)
        {
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.NoShow, 0, false, true);
        }


        if (!checkPerformerCount)
        {
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.PerformerCount, 0, false, true);
        }

        if (!checkOnlySecurityBarmen)
        {
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.OnlySecurityBarmen, 0, false, true);
        }

        // This also holds for an empty list, since 0 equals 0. The four 0 reports are sent even
        // when some were already sent above.
        if (noneTypeCount == types.Count)
        {
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.NoSecurity, 0, false, true);
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.PerformerCount, 0, false, true);
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.OnlySecurityBarmen, 0, false, true);
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.NoShow, 0, false, true);
        }
    }

    public void DeSelectAll()
    {
        _slotButtonList.ForEach(e => { e.SetSelected(false); });

    }

    /// <summary>
    /// Matches a Person slot by its data id. A miss only logs an error and leaves the used count
    /// unchanged.
    /// </summary>
    public void LockedPersonButton(int id)
    {
         
        var slotButton = _slotButtonList.Find(e => e.slotType == SlotButton.SlotTypeE.Person && e.GetData().id == id);

        if (slotButton != null)
        {
            _usedPersonsCount++;
            slotButton.SetLocked();
        }
        else Debug.LogError("__PERSON ID NOT FOUND =" + id);


    }

    public void DisabledPersonButton(int id)
    {
        var slotButton = _slotButtonList.Find(e => e.slotType == SlotButton.SlotTypeE.Person && e.GetData().id == id);

        if (slotButton != null)
        {
            slotButton.Disabled(true);
        }
        else Debug.LogError("__PERSON ID NOT FOUND =" + id);
    }

    public GameObject GetActivePoint()
    {
        return _activePointGO;
    }

    /// <summary>
    /// True while there are more Person slots than successful lock calls.
    /// </summary>
    public bool HasUnusedPersons()
    {
        return _slotButtonList.Where(e => e.slotType == SlotButton.SlotTypeE.Person).ToList().Count >
               _usedPersonsCount;
    }

    public bool IsAnySelected()
    {
        bool result = _slotButtonList.Exists(e => e.isSelected && e.slotType == SlotButton.SlotTypeE.Person);
        return result;
    }

    /// <summary>
    /// mouseInsideNgui is true when no NGUI widget other than the root is hovered, meaning the
    /// pointer is over the game world. IsAnySelected is checked again after the right-click branch,
    /// so a deselect skips targeting in the same frame. Left click targets only where IsMouseHit
    /// finds nothing.
    /// </summary>
    public void InputUpdate()
    {
        bool mouseInsideNgui = UICamera.hoveredObject == null || UICamera.hoveredObject.name == "NguiRoot";

        if (IsAnySelected())
        {
            if (mouseInsideNgui && Input.GetKeyDown(KeyCode.Mouse1))
            {
                DeSelectAll();
                CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
            }
        }

        bool check = IsMouseHit();

        if (IsAnySelected() && Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (mouseInsideNgui && !check)
            {
                TargetingPerson();
            }
        }

        if (IsAnySelected() && mouseInsideNgui != false)
        {
            if (check)
            {
                CursorController.ChangeCursor(CursorController.CursorTypeE.RedCross);
            }
            else
            {
                CursorController.ChangeCursor(CursorController.CursorTypeE.Target);
            }
        }
        else if (UICamera.hoveredObject != null && UICamera.hoveredObject.name == "SlotButton")
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
        }
    }

    /// <summary>
    /// Converts the mouse position to world space, then looks for colliders in a box with half
    /// extents 2, 2, 10 around it, limited by the layer mask.
    /// </summary>
    private bool IsMouseHit()
    {
        Vector3 screenPoint = Input.mousePosition;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPoint);

        Collider[] check = Physics.OverlapBox(worldPos, new Vector3(2f, 2f, 10f), new Quaternion(0, 0, 0, 0),1<<11);

        if (check.Length > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Called only while a Person slot is selected, so selected is not null. Locked or already
    /// processing persons are not sent, but the selection and cursor are reset either way.
    /// </summary>
    private void TargetingPerson()
    {
        SlotButton selected = GetSelectedButton();

        if (!selected.isLocked && !selected.isProcesss)
        {
            ActivatePerson(selected.GetData().id);
            selected.SetInProcess(true);
        }
        DeSelectAll();
        CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
    }

    /// <summary>
    /// The screen point's z is set to 0 before conversion. The target is created at that world
    /// point, and the marker is moved there with its z fixed and shown. The person's behaviour is
    /// then switched, and the marker is hidden again after Pause(100).
    /// </summary>
    private void ActivatePerson(int id)
    {
        Vector3 screenPoint = Input.mousePosition;

        Vector3 mousePointer = new Vector3(screenPoint.x, Input.mousePosition.y, 0);
        Camera camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        Vector3 targetWorldPoint = camera.ScreenToWorldPoint(mousePointer);

        activePoint = TargetController.CreateNewTargetForEvent(targetWorldPoint);

        _activePointGO.SetPosition(targetWorldPoint, true);
        _activePointGO.SetZ(_activePointGO.transform.FixZIndex(), false);

        _activePointGO.gameObject.SetActive(true);

        NpcController.SetPersonNpcBehavior(id);

        _taskManager.Pause(100);
        _taskManager.AddInstantTask(new TaskAction(() =>
        {
            _activePointGO.SetActive(false);

        }));
    }

    /// <summary>
    /// Removes the frame callback so InputUpdate no longer runs against destroyed slots, then
    /// destructs each slot and empties the list.
    /// </summary>
    public override void Destruct()
    {
        base.Destruct();
        FrameCreator.RemoveNormal(InputUpdate);
        _taskManager.Destruct();
        _slotButtonList.ForEach(e => { e.Destruct(); });
        _slotButtonList.Clear();
    }
}
