/*
 * Loads day triggers and day events from PartyData, then keeps a list of events active for the
 * player's current date and uses their triggers to adjust game values. The static methods all work
 * through the shared _instance, so callers reach it through Instance and call Init first; triggers
 * load before events because events look up trigger ids among them. Each RefreshDayEvents counts
 * active events down, drops expired ones, adds today's fixed-date event or rolls a seeded random
 * one, then syncs the rain effect. The ProcessValueByDay overloads apply the active triggers of
 * one type, then any face-control triggers, to a number or a yes/no answer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Workshop;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Random = System.Random;

public class DayEventsController
{
    private static DayEventsController _instance;
    private bool _isInited;
    /// <summary>
    /// Percent threshold for the daily random roll in CheckForRandomEvent.
    /// </summary>
    private float _chance = 15;
    /// <summary>
    /// Tracks whether rain is showing, so CheckWeather calls ShowRain only when the state changes.
    /// </summary>
    private bool _weatherEffect;

    /// <summary>
    /// Trigger types are parsed by name from the data's type strings and from tags in
    /// GetIfContainsTag, so renaming a member breaks loading of data that uses that name.
    /// </summary>
    public enum DayEventType
    {
        Default = 99,
        CostRoom = 1,
        CostMarketing = 2,
        EquipmentCost = 3,
        FoodCost = 4,
        DecorCost = 5,
        InvitedPeopleCount = 6,
        PaymentPerPerson = 7,
        Time = 8,
        ElectricityBasedOnPlace = 9,
        EntryFee = 10,
        ResupplyCost = 11,
        Hype = 12,
        Rain = 13,
        PersonEnable = 14,
        Profit = 15,
        Fight = 16,
        Kickass = 17,
        Pickup = 18,
        Love = 19,
        Games = 20,
        Food = 21,
        BadMood = 22,
        Fun = 23,
        Accept = 24
    }

    /// <summary>
    /// ProcessValueByDay sorts event triggers by this value in descending order, so the numbers set
    /// the order in which modifiers apply: BOOL, DIV, MUL, DEC, then INC.
    /// </summary>
    public enum ModificatorType
    {
        INC = 0,
        DEC = 1,
        MUL = 2,
        DIV = 3,
        BOOL = 4
    }
    public static DayEventsController Instance
    {
        get
        {
            return _instance ?? (_instance = new DayEventsController());
        }
    }

    private Dictionary<int, DayTrigger> _dayTriggers = new Dictionary<int, DayTrigger>();
    /// <summary>
    /// Fixed-date events keyed by their date; Add throws if two events share a date.
    /// </summary>
    private Dictionary<DateTime, DayEvent> _dayEvents = new Dictionary<DateTime, DayEvent>();
    private List<DayEvent> _dayRandomEvents = new List<DayEvent>();
    /// <summary>
    /// Events active today; their countdowns persist across refreshes, and the same DayEvent
    /// objects are reused when picked again.
    /// </summary>
    public List<DayEvent> _currentDayEvent = new List<DayEvent>();

    private int dayCount = 1;

    /// <summary>
    /// Triggers must load before events, since InitDayEvents resolves trigger ids against
    /// _dayTriggers. A second call skips loading but still clears the rain flag.
    /// </summary>
    public void Init()
    {
        if (!_instance._isInited)
        {
            InitDayTriggers();
            InitDayEvents();
            _instance._isInited = true;
        }
        _instance._weatherEffect = false;
    }

    /// <summary>
    /// Set by the first RefreshDayEvents and not cleared by Destruct, so the calendar window
    /// refresh happens once per instance.
    /// </summary>
    private bool _once;
    private List<DayTrigger> _faceControllModifList = new List<DayTrigger>();
    /// <summary>
    /// Enum.Parse throws on a name that matches no member, and Dictionary.Add throws on a repeated
    /// id.
    /// </summary>
    private static void InitDayTriggers()
    {
        foreach (var data in PartyData.GetDayTriggersList())
        {
            var item = new DayTrigger()
            {
                id = data.id,
                type = (DayEventType) Enum.Parse(typeof(DayEventType), data.type),
                modType = (ModificatorType) Enum.Parse(typeof(ModificatorType), data.modificatorType),
                value = data.value
            };
            _instance._dayTriggers.Add(item.id, item);
        }
    }

    /// <summary>
    /// The countdown starts full at dayCount. Events not marked random are indexed by date; random
    /// ones go into the pool drawn by CheckForRandomEvent.
    /// </summary>
    private static void InitDayEvents()
    {
        foreach (var data in PartyData.GetDayEventsList())
        {
            var item = new DayEvent
            {
                id = data.id,
                name = data.name,
                description = data.description,
                triggers = new DayTrigger[data.triggers.Length],
                dayCount = data.dayCount,
                currentCount = data.dayCount,
                grade = (CalendarDay.ColorE)Enum.Parse(typeof(CalendarDay.ColorE), data.grade),
                partyTypes = new ThemeSelectionWindow.TypePartyE[data.partyTypes.Length]
            };
            for (var i = 0; i < data.partyTypes.Length; i++)
            {
                item.partyTypes[i] = (ThemeSelectionWindow.TypePartyE)Enum.Parse(typeof(ThemeSelectionWindow.TypePartyE), data.partyTypes[i]);
            }
            for (var i = 0; i < data.triggers.Length; i++)
            {
                // An id missing from _dayTriggers yields the default value from GetTriggerById
                // rather than an exception.
                item.triggers[i] = GetTriggerById(data.triggers[i]);
            }
            item.isRandom = data.isRandom;
            if (!item.isRandom)
            {
                item.date = new DateTime(data.year, data.month, data.day, new GregorianCalendar());
                _instance._dayEvents.Add(item.date, item);
            }
            else
            {
                _instance._dayRandomEvents.Add(item);
            }
        }
    }

    /// <summary>
    /// Copies the given entries, so later changes to the caller's list do not affect this one.
    /// </summary>
    public void SetFaceControllModifList(List<DayTrigger> list)
    {
        _faceControllModifList.Clear();
        _faceControllModifList.AddRange(list);
    }
    private static DayTrigger GetTriggerById(int id)
    {
        DayTrigger result;
        _instance._dayTriggers.TryGetValue(id, out result);
        return result;
    }

    /// <summary>
    /// With clear set, each active event loses one day; at zero it is reset to dayCount and
    /// removed. For dayCount 3 added on day D, refreshes on D+1 and D+2 leave 2 and 1, and the
    /// refresh on D+3 removes it, so it is active for three days. Passing false keeps countdowns
    /// unchanged.
    /// </summary>
    public static void RefreshDayEvents(bool clear = true)
    {
        if (_instance._currentDayEvent.Count > 0)
        {
            DayEvent dayEvent = null;
            _instance._dayEvents.TryGetValue(PlayerDataController.GetPlayerData().GetPLayerDateTime(), out dayEvent);
            if (clear)
            {
                var tempList = new List<DayEvent>();
                foreach (var e in _instance._currentDayEvent)
                {
                    e.currentCount--;
                    // The count is restored before removal so a reused event starts with its full
                    // length next time.
                    if (e.currentCount == 0)
                    {
                        e.currentCount = e.dayCount;
                        tempList.Add(e);
                    }
                }
                foreach (var e in tempList)
                {
                    _instance._currentDayEvent.Remove(e);
                }
                tempList.Clear();
            }
            // Today's fixed-date event joins after the countdown, so it runs its full dayCount.
            if (dayEvent != null && !_instance._currentDayEvent.Any(e => e.id == dayEvent.id))
            {
                _instance._currentDayEvent.Add(dayEvent);
            
            }
            // A new roll happens only when nothing remains active; today's fixed event would have
            // been added above, so this path ends up with the random roll.
            if (_instance._currentDayEvent.Count == 0)
            {
                GetNewDayEvent();
            }
        }
        else
        {
            GetNewDayEvent();
        }

        if (!_instance._once)
        {
            _instance._once = true;
            WindowsController.Instance.CalendarWindow.UpdateShow();
        }
        WindowsController.Instance.HolidayWindow.ShowWithData(null);
        CheckWeather();
    }

    /// <summary>
    /// A fixed event for today wins; the random roll is consulted only when none exists. A found
    /// event also triggers the lighting effect.
    /// </summary>
    private static void GetNewDayEvent()
    {
        DayEvent target = null;
        _instance._dayEvents.TryGetValue(PlayerDataController.GetPlayerData().GetPLayerDateTime(), out target);
        if (target == null)
        {
            CheckForRandomEvent(out target);
        }
        if (target != null)
        {
            AlienFXLightsController.Instance.PlayDayMod();
            _instance._currentDayEvent.Add(target);
        }
    }

    public static void CheckWeather()
    {
        if (_instance._currentDayEvent.Count > 0)
        {
            bool isRain = _instance._currentDayEvent.Any(day => day.CheckTriggerType(DayEventType.Rain));
            if (!isRain && _instance._weatherEffect)
            {
                _instance._weatherEffect = false;
                GameController.ShowRain(false, true);
            }
            if (isRain && !_instance._weatherEffect)
            {
                _instance._weatherEffect = true;
                GameController.ShowRain(true, true);
            }
        }
        else
        {
            if (_instance._weatherEffect)
            {
                _instance._weatherEffect = false;
                GameController.ShowRain(false, true);
            }
        }
    }

    private static void CheckForRandomEvent(out DayEvent target)
    {
        // The seed sums the game seed, save slot, day of year and year, so the same day in the
        // same save always gives the same roll and pick.
        Random rnd = new Random(GameController.Instance.GetCurrentGameSeed() + PlayerDataController.GetPlayerData().SlotId + PlayerDataController.GetPlayerData().GetPLayerDateTime().DayOfYear + PlayerDataController.GetPlayerData().GetPLayerDateTime().Year);
        {
            // Next(0, 101) gives 0 to 100; with _chance 15, values 0 to 14 succeed, 15 of 101
            // outcomes.
            var randValue = rnd.Next(0, 101);
            target = null;
            if (randValue < _instance._chance)
            {
                if (_instance._dayRandomEvents.Count > 0)
                {
                   // The event is picked with a second draw from the same generator, uniformly
                   // over the random pool.
                   int randId = rnd.Next(0, _instance._dayRandomEvents.Count);
                   target = _instance._dayRandomEvents[randId];
                }
            }
        }
    }

    /// <summary>
    /// Copies the event into a DayEventData, storing trigger ids instead of trigger objects, and
    /// attaches it to the calendar cell for the player's current date.
    /// </summary>
    private void CreateEventData(DayEvent data)
    {
        var da = new DayEventData();
        da.id = data.id;
        da.day = data.date.Day;
        da.month = data.date.Month;
        da.year  = data.date.Year;
        da.isRandom = data.isRandom;
        da.triggers = new int[data.triggers.Length];
        for (var i = 0; i < data.triggers.Length; i++)
        {
            da.triggers[i] = data.triggers[i].id;
        }
        da.name = data.name;
        da.description = data.description;
        
        WindowsController.Instance.CalendarWindow.GetCalendarDay(PlayerDataController.GetPlayerData().GetPLayerDateTime())
            .SetDayEventData(da);
    }

    /// <summary>
    /// Returns value unchanged when no active event and no face-control entry has this type.
    /// Otherwise one trigger per matching event is applied in sorted order, then face-control
    /// triggers in list order. Example: 100 with INC 10 and MUL 2 gives MUL first, 200, then 210.
    /// </summary>
    public static int ProcessValueByDay(int value, DayEventType type)
    {
        var listFacecontroll = _instance._faceControllModifList.Where(e => e.type == type).ToList();
        if (!_instance.CheckDayCompatibility(type) && listFacecontroll.Count <= 0)
        {
            return value;
        }

        List<DayTrigger> tempList = new List<DayTrigger>();
        foreach (var day in _instance._currentDayEvent)
        {
            if (day.CheckTriggerType(type))
            {
                tempList.Add(day.GetDayTriggerByType(type));
            }
        }

        tempList = tempList.OrderByDescending(e => e.modType).ToList();
        {
            var retVal = ProcessValueByMod(value, tempList);
            return ProcessValueByMod(retVal, listFacecontroll);
        }
    }

    /// <summary>
    /// Same steps as the int version, without the final truncation.
    /// </summary>
    public static float ProcessValueByDay(float value, DayEventType type)
    {
        var listFacecontroll = _instance._faceControllModifList.Where(e => e.type == type).ToList();
        if (!_instance.CheckDayCompatibility(type) && listFacecontroll.Count <= 0)
        {
            return value;
        }
        List<DayTrigger> tempList = new List<DayTrigger>();
        foreach (var day in _instance._currentDayEvent)
        {
            if (day.CheckTriggerType(type))
            {
                tempList.Add(day.GetDayTriggerByType(type));
            }
        }

        tempList = tempList.OrderByDescending(e => e.modType).ToList();
        {
            var retVal = ProcessValueByMod(value, tempList);
            return ProcessValueByMod(retVal, listFacecontroll);
        }
    }

    /// <summary>
    /// Face-control triggers are not consulted here. Returns true when no active event has this
    /// type; otherwise see the bool ProcessValueByMod.
    /// </summary>
    public static bool ProcessValueByDay(DayEventType type)
    {
        if (!_instance.CheckDayCompatibility(type))
        {
            return true;
        }

        List<DayTrigger> tempList = new List<DayTrigger>();
        foreach (var day in _instance._currentDayEvent)
        {
            if (day.CheckTriggerType(type))
            {
                tempList.Add(day.GetDayTriggerByType(type));
            }
        }
        tempList = tempList.OrderByDescending(e => e.modType).ToList();
        return ProcessValueByMod(tempList);
    }

    /// <summary>
    /// The tag is parsed as a DayEventType name; "none" short-circuits to false, and a name that
    /// matches no member makes Enum.Parse throw.
    /// </summary>
    public static bool GetIfContainsTag(string tag)
    {
        if (tag == "none")
            return false;

        return _instance._currentDayEvent.Any(e => e.CheckTriggerType((DayEventType) Enum.Parse(typeof(DayEventType), tag)));
    }

    public bool CheckDayCompatibility(DayEventType type)
    {
        if (_instance._currentDayEvent == null ||
            !_instance._currentDayEvent.Any(day => day.CheckTriggerType(type)))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// BOOL triggers fall through the switch and leave the value as is.
    /// </summary>
    private static float ProcessValueByMod(float value, List<DayTrigger> trigger)
    {
        var retVal = value;
        foreach (var VARIABLE in trigger)
        {
            switch (VARIABLE.modType)
            {
                case ModificatorType.INC:
                    retVal += VARIABLE.value;
                    break;
                case ModificatorType.DEC:
                    retVal -= VARIABLE.value;
                    break;
                case ModificatorType.MUL:
                    retVal *= VARIABLE.value;
                    break;
                case ModificatorType.DIV:
                    retVal /= VARIABLE.value;
                    break;
            }
        }
        return retVal;
    }
    /// <summary>
    /// Starts at true and ANDs in each BOOL trigger, which passes only when its value equals 1;
    /// other modifier types are ignored. An empty list gives true.
    /// </summary>
    private static bool ProcessValueByMod(List<DayTrigger> trigger)
    {
        var retVal = true;
        foreach (var VARIABLE in trigger)
        {
            if (VARIABLE.modType == ModificatorType.BOOL)
            {
                retVal = retVal && VARIABLE.value == 1;
            }
        }
        return retVal;
    }
    private static int ProcessValueByMod(int value, List<DayTrigger> trigger)
    {
        // Works in float so MUL and DIV keep fractions until the end.
        float retVal = value;
        foreach (var VARIABLE in trigger)
        {
            switch (VARIABLE.modType)
            {
                case ModificatorType.INC:
                    retVal += VARIABLE.value;
                    break;
                case ModificatorType.DEC:
                    retVal -= VARIABLE.value;
                    break;
                case ModificatorType.MUL:
                    retVal *= VARIABLE.value;
                    break;
                case ModificatorType.DIV:
                    retVal /= VARIABLE.value;
                    break;
            }
        }
        // The cast truncates toward zero: 7 DIV 2 gives 3.5 and returns 3.
        return (int) retVal;
    } 

    /// <summary>
    /// Does nothing before Init. Clearing _isInited lets the next Init reload all data.
    /// </summary>
    public void Destruct()
    {
        if (!_isInited)
        {
            return;
        }
        _instance._dayTriggers.Clear();
        _instance._dayEvents.Clear();
        _instance._dayRandomEvents.Clear();
        _instance._currentDayEvent.Clear();
        _faceControllModifList.Clear();
        _isInited = false;
    }
}
