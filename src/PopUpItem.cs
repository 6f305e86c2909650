/*
 * Builds a pop-up panel that lists a party item's stats as rows of label and icon fields under a
 * name title. The constructor finds the child objects, makes one field per row type and hides the
 * panel. SetPartyItemData clears every field's show flag, lets each Set method fill in and flag
 * the rows that apply to the item's AI type, and then ResizeWindow stacks the flagged rows by
 * priority and sizes the background to fit. Show, SetParet, SetLocalPosition and Destruct place,
 * reveal and tear down the panel's objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers;
using static Assets.Scripts.SceneObjects.UObjectBase;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Holoville.HOTween;
using UnityEngine;

public class PopUpItem
{
    private UISprite _bg;
    private UILabel _nameLabel;
    private GameObject _dragContent;
    private PlayerItemDataController.ItemSubTypeE _subType;
    public GameObject clip;

    private PartyItemData _itemData;
    private ObjectAiTypeE currentAiType;

    public const int SPACING_Y = 26;
    public const int OFFSET_Y = 20;

    private List<PopUpItemField> _fieldsList = new List<PopUpItemField>();

    /// <summary>
    /// Child lookups use fixed names ("DragContent", "Bg", "Title", "NameLabel"), so the prefab
    /// must contain them. The panel starts collapsed through Show(false).
    /// </summary>
    public PopUpItem(GameObject Clip)
    {
        clip = Clip;
        _dragContent = clip.GetChildByName("DragContent");
        _bg = _dragContent.GetChildByName("Bg").GetComponent<UISprite>();
        var title = _dragContent.GetChildByName("Title");
        _nameLabel = title.GetChildByName("NameLabel").GetComponent<UILabel>();
        InitFields();
        
        Show(false);
    }

    /// <summary>
    /// Each row type gets exactly one field, so GetField finds a match for every enum value. The
    /// number is the sort priority: lower values sit higher in the panel. Dish and Comfort share 5,
    /// and Hype, Food and Size share 2. List.Sort is not stable, so the order among equal
    /// priorities is not fixed.
    /// </summary>
    private void InitFields()
    {
        _fieldsList.Clear();
        _fieldsList.Add(new PopUpItemField(_dragContent.GetChildByName("Dish"), PopUpFieldTypeE.Dish_price, 5));
        _fieldsList.Add(new PopUpItemField(_dragContent.GetChildByName("Electricity"), PopUpFieldTypeE.Electricity, 4));
        _fieldsList.Add(new PopUpItemField(_dragContent.GetChildByName("Reload"), PopUpFieldTypeE.Reload_price, 1));
        _fieldsList.Add(new PopUpItemField(_dragContent.GetChildByName("Hype"), PopUpFieldTypeE.Hype, 2));
        _fieldsList.Add(new PopUpItemField(_dragContent.GetChildByName("Food"), PopUpFieldTypeE.Food, 2));
        _fieldsList.Add(new PopUpItemField(_dragContent.GetChildByName("Comfort"), PopUpFieldTypeE.Comfort, 5));
        _fieldsList.Add(new PopUpItemField(_dragContent.GetChildByName("Size"), PopUpFieldTypeE.Size, 2));
        _fieldsList.Add(new PopUpItemField(_dragContent.GetChildByName("Durability"), PopUpFieldTypeE.Durability, 1));
    }

    private PopUpItemField GetField(PopUpFieldTypeE type)
    {
        return _fieldsList.Find(e => e.type == type);
    }

    private void HideAllFields()
    {
        _fieldsList.ForEach(e => e.SetActive(false));
    }

    private void ResetFields()
    {
        _fieldsList.ForEach(e => e.ResetNeedShow());
    }

    private enum PopUpFieldTypeE
    {
        Durability = 0,
        Hype = 1,
        Food = 2,
        Electricity = 3,
        Dish_price = 4,
        Reload_price = 5,
        Comfort = 6,
        Size= 7
    }
    
    /// <summary>
    /// Flags must be reset before the setters run, and ResizeWindow must run last, or rows from the
    /// previous item would stay visible. currentAiType must be set before SetDurability,
    /// SetDishData and SetSize, because they branch on it. Enum.Parse throws if item.aiType is not
    /// a member name of ObjectAiTypeE.
    /// </summary>
    public void SetPartyItemData(PartyItemData item)
    {
        _itemData = item;
        ResetFields();
        SetName(_itemData.name);
        SetSubType(PlayerItemDataController.GetItemSubType(item.subType));
        currentAiType = (ObjectAiTypeE)Enum.Parse(typeof(ObjectAiTypeE), item.aiType);
        SetDurability(_itemData);
        SetElectricityData(_itemData);
        SetHypeLabel(_itemData);
        SetComfortLabel(_itemData);

        SetDishData(_itemData);
        SetSize(_itemData);
        ResizeWindow();
    }
    
    /// <summary>
    /// If no electricity bar window exists, the cost counts as affordable. The amount is passed to
    /// the bar negated.
    /// </summary>
    private bool IsEnoughElectricity(int val)
    {
        return WindowsController.Instance.ElectricityBarWindow == null
            || WindowsController.Instance.ElectricityBarWindow.IsEnoughElectricity(-val);
    }
    
    /// <summary>
    /// The row is only flagged when the item draws power. Its text turns red when the bar reports
    /// the amount can't be covered, and white otherwise.
    /// </summary>
    private void SetElectricityData(PartyItemData item)
    {
        if (item.useElectricity > 0)
        {
            var electricity = GetField(PopUpFieldTypeE.Electricity);
            electricity.NeedShow();
            electricity.SetText(item.useElectricity.ToString());
            var color = IsEnoughElectricity(item.useElectricity) ? Color.white : Color.red;
            electricity.SetColorText(color);
        }
    }
    
    /// <summary>
    /// Only Table, Machine and AirHockey items get these rows. The reload row takes up a slot in
    /// the layout, but its label and icon are deactivated.
    /// </summary>
    private void SetDishData(PartyItemData item)
    {
        var isAirHockey = currentAiType == ObjectAiTypeE.AirHockey;
        if (currentAiType != ObjectAiTypeE.Table && currentAiType != ObjectAiTypeE.Machine && !isAirHockey)
            return;

        var dish = GetField(PopUpFieldTypeE.Dish_price);
        var reload = GetField(PopUpFieldTypeE.Reload_price);
        var food = GetField(PopUpFieldTypeE.Food);
        reload.NeedShow();
        reload.HideItems();
        food.NeedShow();
        food.SetText(item.supplyCount.ToString());
        food.SetText(" +$" + SimpleIntConverter.Convert((item.supplyPrice - item.supplyReloadPrice).ToString()));

        dish.NeedShow();
        dish.SetText(item.supplyPrice.ToString());
        dish.SetColorText(Color.white);
    }
    
    /// <summary>
    /// Same AI type filter as SetDishData. A supply count of 0 leaves the capacity row unflagged.
    /// </summary>
    private void SetSize(PartyItemData item)
    {
        var isAirHockey = currentAiType == ObjectAiTypeE.AirHockey;
        if (currentAiType != ObjectAiTypeE.Table && currentAiType != ObjectAiTypeE.Machine && !isAirHockey)
            return;

        if (_itemData.supplyCount == 0)
        {
            return;
        }
        var size = GetField(PopUpFieldTypeE.Size);
        size.NeedShow();
        size.SetText(GetTableSize(_itemData.supplyCount));
    }

    /// <summary>
    /// Ranges: 20 or less gives "Small", 21 to 69 gives "Medium", and 70 or more gives "Big". The
    /// key is translated and upper-cased, so 45 shows as the upper-cased translation of "Medium".
    /// </summary>
    private string GetTableSize(int count)
    {
        var returned = "Small";
        if (count > 20 && count < 70)
        {
            returned = "Medium";
        }
        if (count >= 70)
        {
            returned = "Big";
        }
        return Lang.Transl(returned).ToUpper();
    }
    
    /// <summary>
    /// Every row is first deactivated, so rows whose flag was cleared disappear. The flagged rows
    /// are sorted by priority and placed at y = 26, 52, 78 and so on. With three rows, the
    /// background height is 20 + 3 × 26 = 98.
    /// </summary>
    private void ResizeWindow()
    {
        HideAllFields();

        var fieldsList = _fieldsList.Where(e => e.IsNeedShow()).ToList();
        fieldsList.Sort();

        for (var i = 0; i < fieldsList.Count; i++)
        {
            fieldsList[i].SetY(SPACING_Y * (i + 1));
            fieldsList[i].SetActive(true);
        }
        
        _bg.height = OFFSET_Y + (fieldsList.Count * SPACING_Y);
    }
    
    private void SetComfortLabel(PartyItemData item)
    {
    }
    
    /// <summary>
    /// These checks compare the raw aiType string, not currentAiType, so they match exact member
    /// names only.
    /// </summary>
    private void SetHypeLabel(PartyItemData item)
    {
        if (item.aiType.Equals("Table")) return;
        if (item.aiType.Equals("Decor")) return;
        if (item.aiType.Equals("AirHockey")) return;

        var hype = GetField(PopUpFieldTypeE.Hype);
        hype.ResetNeedShow();
        // The item's base power is scaled by the theme bonus and rounded. For example, power 10
        // with a bonus of 0.3 gives 13, shown as "+13" for Bonus items, "13%" for Percentage items
        // and "13" otherwise. A Bonus value of zero or less gets no plus sign.
        var allPower = PartyData.GetAcceptItemValue(PartyData.WinScreenData.ThemeType, item.id);
        var power = Mathf.RoundToInt(item.power * (1f + allPower));
        if (_subType == PlayerItemDataController.ItemSubTypeE.Bonus)
        {
            if (power > 0)
            {
                hype.SetText("+" + power);
            }
            else
            {
                hype.SetText(power.ToString());
            }
        }
        else if (_subType == PlayerItemDataController.ItemSubTypeE.Percentage)
        {
            hype.SetText(power + "%");
        }
        else
        {
            hype.SetText(power.ToString());
        }
    }

    /// <summary>
    /// Every AI type except Table shows a durability row, filled with maxHp.
    /// </summary>
    private void SetDurability(PartyItemData item)
    {
        if(currentAiType == ObjectAiTypeE.Table)
            return;
        var durability = GetField(PopUpFieldTypeE.Durability);
        durability.NeedShow();
        durability.SetText(item.maxHp.ToString());
    }

    private void SetName(string text)
    {
        _nameLabel.text = text;
    }

    /// <summary>
    /// The panel is hidden by tweening its x scale to 0 over 0.1 seconds rather than deactivating
    /// it, so it stays in place and can be shown again with a scale of 1.
    /// </summary>
    public void Show(bool state = true)
    {
        var scale = !state ? new Vector3(0, 1, 1f) : new Vector3(1, 1, 1f);
        HOTween.To(_dragContent.transform, 0.1f, new TweenParms().Prop("localScale", scale));
    }

    /// <summary>
    /// This moves the root clip, while SetLocalPosition moves the inner DragContent, so the two set
    /// different transforms.
    /// </summary>
    public void SetParet(Transform parent)
    {
        clip.transform.parent = parent;
    }

    public void SetLocalPosition(Vector3 position)
    {
        _dragContent.transform.localPosition = position;
    }

    private void SetSubType(PlayerItemDataController.ItemSubTypeE subType)
    {
        _subType = subType;
    }
    
    /// <summary>
    /// The field clips are destroyed first, then the root clip. The panel must not be used after
    /// this call, since its references are cleared.
    /// </summary>
    public void Destruct()
    {
        _bg = null;
        _nameLabel = null;
        _dragContent = null;

        _fieldsList.ForEach(e => e.Destruct());
        NGUITools.Destroy(clip);
    }

    /// <summary>
    /// Wraps one row of the panel. The row has a value label, an icon and a show flag that
    /// ResizeWindow reads, and it sorts by priority.
    /// </summary>
    private class PopUpItemField : IComparable
    {
        public GameObject clip;
        private UILabel _label;
        private UILabel _labelMain;
        private UISprite _sprite;
        public PopUpFieldTypeE type;
        private Transform cashedTransform;
        private int _priority;
        private bool _needShow;

        /// <summary>
        /// Only the Size row reads a UILabel on the row object itself and sets it to the translated
        /// "Capacity:" caption. Every row needs "Label" and "Icon" children.
        /// </summary>
        public PopUpItemField(GameObject clip, PopUpFieldTypeE type, int priority)
        {
            this.clip = clip;
            this.type = type;
            _priority = priority;
            cashedTransform = clip.transform;
            _label = clip.GetChildByName("Label").GetComponent<UILabel>();
            if (type == PopUpFieldTypeE.Size)
            {
                _labelMain = clip.GetComponent<UILabel>();
                _labelMain.text = Lang.Transl("Capacity").ToUpper() + ":";
            }

            _sprite = clip.GetChildByName("Icon").GetComponent<UISprite>();
        }

        public void HideItems()
        {
            _label.gameObject.SetActive(false);
            _sprite.gameObject.SetActive(false);
        }

        public void SetText(string text)
        {
            _label.text = text;
        }

        public void SetColorText(Color color)
        {
            _label.color = color;
        }

        public void SetActive(bool value)
        {
            clip.SetActive(value);
        }

        public void NeedShow()
        {
            _needShow = true;
        }

        public void ResetNeedShow()
        {
            _needShow = false;
        }

        public bool IsNeedShow()
        {
            return _needShow;
        }

        /// <summary>
        /// A null argument sorts before this field, and any non-field argument throws. Fields
        /// compare by priority alone, ignoring their type.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            var otherField = obj as PopUpItemField;
            if (otherField != null)
                return _priority.CompareTo(otherField._priority);
            throw new ArgumentException("Object is not a PopUpItemField");
        }

        /// <summary>
        /// Only y changes, so the x offset set in the prefab is kept.
        /// </summary>
        public void SetY(int value)
        {
            var pos = cashedTransform.localPosition;
            pos.y = value;
            cashedTransform.localPosition = pos;
        }

        public void Destruct()
        {
            _label = null;
            _sprite = null;
            cashedTransform = null;
            NGUITools.Destroy(clip);
        }
    }
}
