/*
 * A face-control entry in the UI that holds a list of day-event modifiers, renders them as one
 * colored label and can be sorted. Modifiers are added with AddParametr, then SetTextLabel builds
 * NGUI color-tagged text from them. CompareTo puts active entries before inactive ones and then
 * orders by priority; SetActive keeps isActive in step with the clip. The element starts fully
 * transparent until SetAlpha raises its panel alpha.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FaceControllElement : IComparable
{
    private UISprite _lines1;
    private UISprite _lines2;
    private UISprite _sing;
    private UILabel _label;
    private UIPanel _panel;

    public GameObject Clip;
    public int priority;
    public FaceControll.FaceControllType type;
    public bool isActive;
    /// <summary>
    /// Entries whose value is float.MinValue are skipped when the label is built.
    /// </summary>
    public List<DayTrigger> modificatorList = new List<DayTrigger>();

    public FaceControllElement(GameObject clip, FaceControll.FaceControllType type, int priority)
    {
        Clip = clip;
        this.type = type;
        this.priority = priority;

        _lines1 = GOManager.GetChildByName(clip, "Lines1").GetComponent<UISprite>();
        _lines2 = GOManager.GetChildByName(clip, "Lines2").GetComponent<UISprite>();
        _sing = GOManager.GetChildByName(clip, "Sign").GetComponent<UISprite>();
        _label = GOManager.GetChildByName(clip, "Label").GetComponent<UILabel>();
        _panel = clip.GetComponent<UIPanel>();

        SetAlpha(0);
    }

    public void AddParametr(int id, DayEventsController.DayEventType eventType, DayEventsController.ModificatorType modType, float value)
    {
        DayTrigger trigger = new DayTrigger();
        trigger.id = id;
        trigger.type = eventType;
        trigger.modType = modType;
        trigger.value = value;
        modificatorList.Add(trigger);
    }

    /// <summary>
    /// Alpha on the root UIPanel fades every child widget together.
    /// </summary>
    public void SetAlpha(float value)
    {
        _panel.alpha = value;
    }

    public void SetTextLabel(Color color1, Color color2)
    {
        // Colors become RRGGBB hex for NGUI's [RRGGBB]...[-] markup, with names in color1 and
        // signed values in color2.
        string hexClr1 = ColorUtility.ToHtmlStringRGB(color1);
        string hexClr2 = ColorUtility.ToHtmlStringRGB(color2);
        string word = string.Empty;

        for (int i = 0; i < modificatorList.Count; i++)
        {
            if (modificatorList[i].value != float.MinValue)
            {
                // A Hype entry with INC and value 5 renders as the translated Hype, a space, then
                // +5, each in its own color.
                word += "[" + hexClr1 + "]" + GetLabelByEventType(modificatorList[i].type) + "[-] [" + hexClr2 + "]" + GetCharByModType(modificatorList[i].modType) + modificatorList[i].value + "[-]";
                // The separator is added after every entry except the one at the last index.
                if (i < modificatorList.Count - 1)
                    word += "[" + hexClr1 + "]"  + "  -  " + "[-]";
            }
        }

        SetLabel(word);
    }

    private string GetLabelByEventType(DayEventsController.DayEventType eventType)
    {
        switch (eventType)
        {
            case DayEventsController.DayEventType.InvitedPeopleCount:
                return Lang.Transl("Visitors");
            case DayEventsController.DayEventType.Hype:
                return Lang.Transl("Hype");
            case DayEventsController.DayEventType.Profit:
                return Lang.Transl("Your Profit");
            case DayEventsController.DayEventType.EntryFee:
                return Lang.Transl("Fee");
            case DayEventsController.DayEventType.PaymentPerPerson:
                return Lang.Transl("Fee due on entry");
        }

        // Event types not listed give an empty name.
        return string.Empty;
    }

    private char GetCharByModType(DayEventsController.ModificatorType modType)
    {
        switch (modType)
        {
            case DayEventsController.ModificatorType.DEC:
                return '-';
            case DayEventsController.ModificatorType.INC:
                return '+';
            case DayEventsController.ModificatorType.MUL:
                return 'x';
        }

        // Unknown types yield the null character, which is appended before the value.
        return new char();
    }

    private void SetLabel(string text)
    {
        _label.text = text;
    }

    public void SetActive(bool value)
    {
        Clip.SetActive(value);
        isActive = value;
    }

    /// <summary>
    /// A null argument sorts before this element, and any other type throws ArgumentException. An
    /// active element with priority 5 comes before an inactive one with priority 1; between two
    /// active ones, priority 1 comes before 5.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj == null) return 1;

        FaceControllElement face = obj as FaceControllElement;
        if (face != null)
        {
            if (isActive == true && face.isActive == false)
                return -1;

            if (isActive == false && face.isActive == true)
                return +1;

            return this.priority.CompareTo(face.priority);
        }
        else
            throw new ArgumentException("Object is not a FaceControllElement");
    }

    public void SetX(int x)
    {
        // Only x changes: y is kept, and z becomes 0 through the two-argument Vector3 constructor.
        Clip.transform.localPosition = new Vector3(x, Clip.transform.localPosition.y);
    }

    public void Destruct()
    {
        // Only the modifier list is cleared; Clip is not destroyed here.
        modificatorList.Clear();
    }
}
