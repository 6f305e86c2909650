/*
 * Drives the bottom bar of the theme selection window: a Back and a Start button registered
 * through the owning WindowBase, plus rent, capacity and electricity rows, each a header label
 * with a value label nested under it. The constructor finds every widget by child name and sets
 * the translated, uppercased headers. Callers then fill in the values and call UpdateButttonLabel
 * on each step change to relabel the two buttons.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

public class GroupBottom 
{
    public GameObject cachedGameObject;
    private Assets.Scripts.Workshop.Windows.ButtonBase _backButton;
    private Assets.Scripts.Workshop.Windows.ButtonBase _startButton;
    
    private UILabel _rentLabel;
    private UILabel _rentValue;
    private UILabel _capacityLabel;
    private UILabel _capacityValue;
    private UILabel _electricityLabel;
    private UILabel _electricityValue;

    public GroupBottom(GameObject clip, Assets.Scripts.Workshop.Windows.WindowBase winRef)
    {
        cachedGameObject = clip;
        // The window's AddButton returns the ButtonBase handles kept here for relabeling and for
        // Destruct.
        _backButton = winRef.AddButton(GOManager.GetChildByName(clip, "BackButton").GetComponent<UIButton>(), null, "button");
        _startButton = winRef.AddButton(GOManager.GetChildByName(clip, "StartButton").GetComponent<UIButton>(), null, "button");
        _rentLabel = GOManager.GetChildByName(clip, "RentLabel").GetComponent<UILabel>();
        // Each value label is looked up under its header label's object, not under clip.
        _rentValue = GOManager.GetChildByName(_rentLabel.cachedGameObject, "RentValue").GetComponent<UILabel>();
        SetRentLabel(Lang.Transl("Rent").ToUpper());
        
        _capacityLabel = GOManager.GetChildByName(clip, "CapacityLabel").GetComponent<UILabel>();
        _capacityValue = GOManager.GetChildByName(_capacityLabel.cachedGameObject, "CapacityValue").GetComponent<UILabel>();
        SetCapacityLabel(Lang.Transl("Capacity").ToUpper());
        
        _electricityLabel = GOManager.GetChildByName(clip, "ElectricityLabel").GetComponent<UILabel>();
        _electricityValue = GOManager.GetChildByName(_electricityLabel.cachedGameObject, "ElectricityValue").GetComponent<UILabel>();
        SetElectricityLabel(Lang.Transl("Electricity").ToUpper());
    }

    public void SetRentLabel(string text)
    {
        _rentLabel.text = text;
    }

    public void SetRentValue(string text)
    {
        _rentValue.text = text;
    }

    /// <summary>
    /// This overload also recolors the value; the plain overload keeps the current color.
    /// </summary>
    public void SetRentValue(string text, Color color)
    {
        _rentValue.text = text;
        _rentValue.color = color;
    }

    public void SetCapacityLabel(string text)
    {
        _capacityLabel.text = text;
    }

    public void SetCapacityValue(string text)
    {
        _capacityValue.text = text;
    }

    public void SetElectricityLabel(string text)
    {
        _electricityLabel.text = text;
    }

    public void SetElectricityValue(string text)
    {
        _electricityValue.text = text;
    }

    public Assets.Scripts.Workshop.Windows.ButtonBase GetStartButton()
    {
        return _startButton;
    }

    public Assets.Scripts.Workshop.Windows.ButtonBase GetBackButton()
    {
        return _backButton;
    }

    public void UpdateButttonLabel(Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow.StepTypeE step)
    {
        // The last step is found as the count of StepTypeE names minus one, which holds only while
        // members are numbered 0, 1, 2 and so on. With four members, step 3 makes Start read START
        // PARTY without its icon, and every other step shows NEXT with the icon.
        if (step == (Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow.StepTypeE)System.Enum.GetNames(typeof(Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow.StepTypeE)).Length - 1)
        {
            _startButton.SetLabel(Lang.Transl("START PARTY").ToUpper());
            _startButton.ShowIcon(false);
        }
        else
        {
            _startButton.SetLabel(Lang.Transl("NEXT").ToUpper());
            _startButton.ShowIcon(true);
        }

        // Only the first step (Room) turns Back into an iconless Cancel.
        if (step == Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow.StepTypeE.Room)
        {
            _backButton.SetLabel(Lang.Transl("CANCEL").ToUpper());
            _backButton.ShowIcon(false);
        }
        else
        {
            _backButton.SetLabel(Lang.Transl("BACK").ToUpper());
            _backButton.ShowIcon(true);
        }
    }

    public void Destruct()
    {
        // Only the two buttons are released; cachedGameObject is left for the caller.
        _startButton.Destruct();
        _backButton.Destruct();
    }
}
