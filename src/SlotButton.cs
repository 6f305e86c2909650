/*
 * Builds one slot of the tool bar from a prefab and keeps its visuals (icon, frame, hint label,
 * lock shadow, progress bar) in step with the flags isLocked, isDisabled, isProcesss and
 * isSelected. Clicks go to ButtonClickAction, which checks those flags, tells UObjectsController
 * and the owning ToolWindow which tool type is active, and toggles selection. SetSelected asks the
 * window to deselect every slot first, so at most one slot ends up selected. SetLocked starts a
 * cooldown on two TaskExecutors: one drains the progress bar and the other clears the lock after
 * the person's coolDown. Destruct stops all three executors and releases both buttons.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

public class SlotButton
{
    /// <summary>
    /// Empty slots ignore clicks and show the "Empty slot" label. Person slots carry PersonData.
    /// Food and Electricity are the fixed tool slots that ToolWindow assigns.
    /// </summary>
    public enum SlotTypeE
    {
        Empty,
        Electricity,
        Food,
        Person,
    }


    private ButtonBase _mainButton;
    private ButtonBase _subButton;
    /// <summary>
    /// _timeManager drives the per-step progress bar updates during a cooldown. _subButtonManager
    /// runs the sub button's hide, pause and show sequence.
    /// </summary>
    private TaskExecutor _timeManager = new TaskExecutor();
    private TaskExecutor _subButtonManager = new TaskExecutor();

    public GameObject clip;
    private PersonData _data;
    private ToolWindow _windowRef;
    public bool isLocked;

    /// <summary>
    /// Set while the person has been sent to a target. While it is set, hovering offers "Cancel",
    /// and clicking a Person slot reverts the NPC to its default behaviour.
    /// </summary>
    public bool isProcesss;
    public bool isDisabled;
    public bool isSelected;

    private UISprite _frameActive;
    private UISprite _lockedShadow;
    private UILabel _emptySlot;

    private GameObject _hintLabelGO;
    private UILabel _label;
    private UISprite _hintBg;

    /// <summary>
    /// Tints: the first is for the icon while the slot is selected. The other two are hint
    /// backgrounds, normal for tool descriptions and warning for "Cancel".
    /// </summary>
    private Color _iconSelectedColor = new Color(0.086f, 0.1215f, 0.1922f);
    private Color _hintBgColorNormal = new Color(0.31f, 1f, 0.8f);
    private Color _hintBgColorWarning = new Color(1f, 0.31f, 0.49f);

    private TaskExecutor _coolDownManager;

    private UISprite _icon;
    private UISprite _processIcon;
    private UISprite _disableIcon;

    private UISlider _progressBar;

    public SlotTypeE slotType;

    /// <summary>
    /// Instantiates the prefab under parent and looks up its children by name. It then leaves the
    /// slot in the Empty state with icon, progress bar, hint and disable icon hidden. The main
    /// button is owned here, while the sub button is registered through the window's AddButton.
    /// </summary>
    public SlotButton(GameObject parent, ToolWindow window)
    {
        var slotButton = Resources.Load("Windows/ToolWindow/SlotButton") as GameObject;
        clip = NGUITools.AddChild(parent, slotButton);

        _windowRef = window;


        var uiButton = clip.GetComponent<UIButton>();

        _mainButton = new ButtonBase();
        _mainButton.Init(uiButton, ButtonClickAction, "button");
        _mainButton.SetHoverEnter(OnHoverEnter);
        _mainButton.SetHoverExit(OnHoverExit);

        _subButton = window.AddButton(GOManager.GetChildByName(clip, "SubButton").GetComponent<UIButton>(), SubButtonClick, "button");
        _subButton.SetActive(false);

        _frameActive = GOManager.GetChildByName(clip, "FrameActive").GetComponent<UISprite>();

        _hintLabelGO = GOManager.GetChildByName(clip, "HintLabel");
        _label = GOManager.GetChildByName(_hintLabelGO, "Label").GetComponent<UILabel>();
        _hintBg = GOManager.GetChildByName(_hintLabelGO, "Bg").GetComponent<UISprite>();

        _icon = GOManager.GetChildByName(clip, "Icon").GetComponent<UISprite>();
        _processIcon = GOManager.GetChildByName(clip, "ProcessIcon").GetComponent<UISprite>();
        _disableIcon = GOManager.GetChildByName(clip, "DisableIcon").GetComponent<UISprite>();
        _lockedShadow = GOManager.GetChildByName(clip, "LockedShadow").GetComponent<UISprite>();
        _emptySlot = GOManager.GetChildByName(clip, "EmptySlot").GetComponent<UILabel>();
        _emptySlot.text = Lang.Transl("Empty slot").ToUpper();

        _progressBar = GOManager.GetChildByName(clip, "ProgressBar").GetComponent<UISlider>();

        _coolDownManager = new TaskExecutor();
        _coolDownManager.updateType = TaskExecutor.UpdateTypeE.Fixed;

        _timeManager.updateType = TaskExecutor.UpdateTypeE.Fixed;

        // Order matters here: LockedShowVisual(false) hides the lock shadow, and
        // SetSlotType(Empty) further down turns it back on for the empty slot.
        SetDisableIconAcvite(false);
        LockedShowVisual(false);

        SetActiveFrame(false);
        // With no _data yet, an empty name hides the icon instead of loading a sprite.
        SetIcon(string.Empty);

        ShowProgressBar(false);

        SetSlotType(SlotTypeE.Empty);

        ShowHintLabel(false);
    }

    /// <summary>
    /// Queues three steps: supply all tables and hide the sub button, wait Pause(5), then show it
    /// again. Repeated clicking is therefore blocked until the pause ends.
    /// </summary>
    private void SubButtonClick()
    {
        _subButtonManager.AddInstantTask(new TaskAction(() =>
        {
            UObjectsController.TrySupplyAllTables();
            _subButton.SetActive(false);
        }));

        _subButtonManager.Pause(5);

        _subButtonManager.AddInstantTask(new TaskAction(() =>
        {
            _subButton.SetActive(true);
        }));
    }

    /// <summary>
    /// The sub button is always hidden first, so only a Food slot that is being selected shows it.
    /// Selecting calls DeSelectAll, which also runs SetSelected(false) on this slot, before
    /// isSelected is set at the end. A Person slot reads _data.label, so SetData must have run.
    /// </summary>
    public void SetSelected(bool value)
    {
        _subButton.SetActive(false);

        if (value)
        {
            _windowRef.DeSelectAll();

            if (slotType == SlotTypeE.Person)
            {
                SetInfoLabel(_data.label, _hintBgColorNormal);
            }
            else if (slotType == SlotTypeE.Food)
            {

                SetInfoLabel(Lang.Transl("Supply tables"), _hintBgColorNormal);
                _subButton.SetLabel(Lang.Transl("Supply all"));
                _subButton.SetActive(true);
            }
            else if (slotType == SlotTypeE.Electricity)
            {
                SetInfoLabel(Lang.Transl("Activate lights"), _hintBgColorNormal);
            }


        }

        isSelected = value;
        SetActiveFrame(value);
        ShowHintLabel(value);
    }



    public void ShowProgressBar(bool value)
    {
        _progressBar.gameObject.SetActive(value);
    }

    /// <summary>
    /// The frame and the icon tint change together: the selected colour is shown while active,
    /// white otherwise.
    /// </summary>
    public void SetActiveFrame(bool value)
    {
        _frameActive.cachedGameObject.SetActive(value);
        _icon.color = value ? _iconSelectedColor : Color.white;
    }

    /// <summary>
    /// An empty slot hides the button background and shows both the "Empty slot" label and the lock
    /// shadow. Any other type reverses all three.
    /// </summary>
    public void SetSlotType(SlotTypeE type)
    {
        slotType = type;
        var isEmptySlot = type == SlotTypeE.Empty;

        _mainButton.GetBackgroundSprite().cachedGameObject.SetActive(!isEmptySlot);
        _emptySlot.cachedGameObject.SetActive(isEmptySlot);
        _lockedShadow.cachedGameObject.SetActive(isEmptySlot);
    }

    private void SetInProcessIconActive(bool value)
    {
        _processIcon.cachedGameObject.SetActive(value);
    }

    private void SetDisableIconAcvite(bool value)
    {
        _disableIcon.cachedGameObject.SetActive(value);
    }

    public void ShowHintLabel(bool state)
    {
        _hintLabelGO.SetActive(state);
    }


    /// <summary>
    /// Loads the person's data, then refreshes the icon, which now takes its name from _data.icon.
    /// </summary>
    public void SetData(int idPerson)
    {
        _data = PartyData.GetPersonData(idPerson);
        SetIcon();
    }

    public PersonData GetData()
    {
        return _data;
    }

    /// <summary>
    /// Sets the button's normal sprite, resizes the background to the sprite's native size, then
    /// doubles it.
    /// </summary>
    public void SetSprite(string SpriteName)
    {
        _mainButton.GetButtonComp().normalSprite = SpriteName;
        _mainButton.GetBackgroundSprite().MakePixelPerfect();
        _mainButton.GetBackgroundSprite().cachedTransform.localScale = new Vector3(2, 2, 2);
    }

    /// <summary>
    /// When _data is set, its icon overrides the name argument. For example, SetIcon("Food") with
    /// no data shows sprite "Food_icon_HD", first made pixel perfect and then scaled to 0.6.
    /// </summary>
    public void SetIcon(string name = "")
    {
        if (_data == null && string.IsNullOrEmpty(name))
        {
            _icon.cachedGameObject.SetActive(false);
            return;
        }

        if (_data != null)
            name = _data.icon;

        _icon.cachedGameObject.SetActive(true);
        _icon.spriteName = name + "_icon_HD";
        _icon.MakePixelPerfect();
        _icon.cachedTransform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
    }

    /// <summary>
    /// A selected slot keeps its hint visible after the pointer leaves.
    /// </summary>
    private void OnHoverExit()
    {
        if (!isSelected)
        {
            ShowHintLabel(false);
        }
    }

    /// <summary>
    /// Locked or disabled slots show nothing on hover. Otherwise a hint appears only while
    /// processing, offering cancellation in the warning colour.
    /// </summary>
    private void OnHoverEnter()
    {
        if (isLocked || isDisabled) return;


        if (isProcesss)
        {
            SetInfoLabel(Lang.Transl("Cancel"), _hintBgColorWarning);
            ShowHintLabel(true);
        }
    }

    public void Show(bool state)
    {
        clip.SetActive(state);
    }


    public void SetInfoLabel(string text, Color color)
    {
        _label.text = text;
        _hintBg.color = color;
    }

    /// <summary>
    /// Empty, locked or disabled slots ignore clicks. The tool controller is shown or hidden from
    /// the old selection state, and only then is selection toggled. For a Person slot in process,
    /// the click also cancels the order. It hides the hint, clears the flag and the NPC's vision
    /// ray, empties the Party and PartyFeed tree variables when present, and restores
    /// DefaultForPersonBeh.
    /// </summary>
    public void ButtonClickAction()
    {


        if (isLocked || isDisabled || slotType == SlotTypeE.Empty) return;



        if (!isSelected)
        {
            UObjectsController.ShowControllerToToolType(slotType);
            _windowRef.SetCurrentSlotType(slotType);
        }
        else
        {
            UObjectsController.HideControllerToToolType();
        }

        SetSelected(!isSelected);


        if (slotType == SlotTypeE.Person)
        {
            if (isProcesss)
            {

                ShowHintLabel(false);
                SetInProcess(!isProcesss);

                var npc = NpcController.GetPersonNpc(_data.id);
                npc.HideVisionRayToTarget();

                var partyCount = (npc.BaseAiComp.BehaviourTree.GetVariable("Party") as Assets.Runtime.Variables.SharedNpcBaseAi);
                var feedParty = (npc.BaseAiComp.BehaviourTree.GetVariable("PartyFeed") as Assets.Runtime.Variables.SharedNpcBaseAi);

                if (partyCount != null)
                {
                    partyCount.Value.Clear();
                }

                if (feedParty != null)
                {
                    feedParty.Value.Clear();
                }

                NpcController.SetPersonNpcBehavior(_data.id, Assets.Scripts.Npc.BehaviourController.TreeBehE.DefaultForPersonBeh);
            }
        }
    }

    /// <summary>
    /// Needs _data, so it is meant for Person slots. It drops the in-process state, shows the lock
    /// visuals, and restarts the bar from full. It then schedules the unlock after a pause of
    /// _data.coolDown on a freshly cleaned _coolDownManager.
    /// </summary>
    public void SetLocked()
    {


        SetInProcess(false);
        isLocked = true;
        LockedShowVisual(true);
        _timeManager.Clean();
        UpdateBar(_data.coolDown);

        _coolDownManager.Clean();
        _coolDownManager.Pause(_data.coolDown);
        _coolDownManager.AddInstantTask(new TaskAction(() =>
        {
            LockedShowVisual(false);
            isLocked = false;
            ResetProgressBar();

        }));
    }

    /// <summary>
    /// The value is (coolDown - currentFrame) / coolDown; with coolDown 100 and currentFrame 25 the
    /// bar shows 0.75. Each run queues the next call with the frame plus one, so the bar drains
    /// until ResetProgressBar cleans _timeManager. coolDown must be positive.
    /// </summary>
    private void UpdateBar(int coolDown, int currentFrame = 0)
    {
        _progressBar.value = ((float)coolDown - currentFrame) / (float)coolDown;
        _timeManager.AddInstantTask(new TaskAction(() => { UpdateBar(coolDown, ++currentFrame); }));
    }

    /// <summary>
    /// Cleaning first removes the queued UpdateBar call, which would otherwise overwrite the zero
    /// on its next step.
    /// </summary>
    private void ResetProgressBar()
    {
        _timeManager.Clean();
        _progressBar.value = 0;
    }

    /// <summary>
    /// Toggles the progress bar and lock shadow together, and always hides the in-process icon
    /// whatever the value.
    /// </summary>
    private void LockedShowVisual(bool value)
    {
        ShowProgressBar(value);
        _lockedShadow.cachedGameObject.SetActive(value);
        SetInProcessIconActive(false);
    }

    public void SetInProcess(bool value)
    {
        isProcesss = value;
        SetInProcessIconActive(value);
    }

    /// <summary>
    /// Shares the lock shadow with locking and the empty state, so whichever call runs last decides
    /// whether it is shown.
    /// </summary>
    public void Disabled(bool value)
    {
        _lockedShadow.cachedGameObject.SetActive(value);
        SetDisableIconAcvite(value);
        isDisabled = value;
    }

    /// <summary>
    /// Stops every executor so no queued action touches the slot after it is gone.
    /// </summary>
    public void Destruct()
    {
        _coolDownManager.Destruct();
        _timeManager.Destruct();
        _subButtonManager.Destruct();
        _mainButton.Destruct();
        _subButton.Destruct();
        _data = null;
    }
}
