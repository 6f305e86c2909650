/*
 * Keeps the item list of one save slot in a single shared instance and writes it with
 * BinaryFormatter to one file per slot under Unity's persistent data path. Load or
 * ClearPlayerItemData should run for a slot first, because Save writes to whatever SlotId the
 * current data carries. Lookups go through FindItem, which never returns null, so queries on an
 * unknown id work on a throwaway blank element. Apart from the saved data, it holds in-memory
 * queues of tables waiting for a restock and of lights, with a person-to-table map so two people
 * don't take one table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;

/// <summary>
/// Bought items of the current slot, saved per slot beside the player data, with their supply:
/// guests pay supplyPrice per serving, a restock costs supplyReloadPrice per missing serving.
/// Also queues the tables waiting for a barman's restock.
/// </summary>
public class PlayerItemDataController
{
    public enum ItemSubTypeE
    {
        Default,
        Bonus,
        Percentage
    }

    private static readonly PlayerItemDataController _instance = new PlayerItemDataController();

    /// <summary>
    /// Replaced whole by Load and ClearPlayerItemData; the three collections below are neither
    /// saved nor reset by them.
    /// </summary>
    private PlayerItemData _data = new PlayerItemData();
    private readonly List<UObjectBase> _tablesToSupply = new List<UObjectBase>();
    /// <summary>
    /// Maps a person's object to the table it took, so GetTableToSupplyPerson gives each table to
    /// at most one person.
    /// </summary>
    private readonly Dictionary<GameObject, UObjectBase> _personTables = new Dictionary<GameObject, UObjectBase>();
    /// <summary>
    /// Worked front first: GetLightToActivate reads the first entry and RemoveCurrentLightActivate
    /// drops it.
    /// </summary>
    private readonly List<UObjectBase> _lightsToActivate = new List<UObjectBase>();

    public static PlayerItemDataController Instance()
    {
        return _instance;
    }

    private static string GetFileName(int slot)
    {
        return Application.persistentDataPath + "/playeritemdata_slot_" + slot + ".gd";
    }

    /// <summary>
    /// Errors are only logged, so the caller gets no sign that a write failed.
    /// </summary>
    public static void Save()
    {
        try
        {
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (var file = System.IO.File.Create(GetFileName(_instance._data.SlotId)))
                bf.Serialize(file, _instance._data);
        }
        catch (Exception ex)
        {
            Debug.Log("Save items exception" + ex);
        }
    }

    public static void Load(int slot)
    {
        // Reset first, so a missing file or a failed read leaves an empty list for this slot
        // instead of the previous slot's items.
        _instance._data = new PlayerItemData { SlotId = slot };
        try
        {
            if (!System.IO.File.Exists(GetFileName(slot)))
                return;
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (var file = System.IO.File.Open(GetFileName(slot), System.IO.FileMode.Open))
                _instance._data = (PlayerItemData)bf.Deserialize(file);
            // Set again after reading, so the data saves back to the slot it was loaded as,
            // whatever SlotId the file held.
            _instance._data.SlotId = slot;
        }
        catch (Exception ex)
        {
            Debug.Log("Load items exception" + ex);
        }
    }

    public static void ClearPlayerItemData(int slot)
    {
        _instance._data = new PlayerItemData { SlotId = slot };
        Save();
    }

    /// <summary>
    /// Records a bought item in the current room, stocked full; returns its new id.
    /// </summary>
    public static int AddItem(PartyItemData item)
    {
        // The id comes from the player data, not from this list; supplyCount and curHp both start
        // at their maximum.
        var element = new PlayerItemData.PlayerItemDataElement
        {
            id = PlayerDataController.GetPlayerData().GetNewItemId(),
            id_item = item.id,
            roomId = (int)CalculationController.CurrentRoomType,
            price = item.cost,
            fnc = item.fnc,
            aiType = item.aiType,
            subType = item.subType,
            sound = item.sound,
            power = item.power,
            curHp = item.maxHp,
            maxHp = item.maxHp,
            useElectricity = item.useElectricity,
            supplyCount = item.supplyCount,
            maxSupplyCount = item.supplyCount,
            supplyPrice = item.supplyPrice,
            supplyReloadPrice = item.supplyReloadPrice
        };
        _instance._data.Items.Add(element);
        return element.id;
    }

    public static void RemoveItem(PlayerItemData.PlayerItemDataElement item)
    {
        _instance._data.Items.Remove(item);
    }

    /// <summary>
    /// An unknown id gives a blank element whose id is 0.
    /// </summary>
    public static PlayerItemData.PlayerItemDataElement FindItem(int id)
    {
        // The blank element is new on each call and is not in the list, so changes made to it are
        // lost.
        return _instance._data.Items.Find(e => e.id == id) ?? new PlayerItemData.PlayerItemDataElement();
    }

    public static List<PlayerItemData.PlayerItemDataElement> GetItemRoom(int roomId)
    {
        return _instance._data.Items.FindAll(e => e.roomId == roomId);
    }

    public static int GetCostEquip(int roomId)
    {
        return GetItemRoom(roomId).Sum(e => e.price);
    }

    public static ItemSubTypeE GetItemSubType(string subType)
    {
        ItemSubTypeE type;
        return Enum.TryParse(subType, out type) ? type : ItemSubTypeE.Default;
    }

    public static int GetSupplyPrice(int id)
    {
        return FindItem(id).supplyPrice;
    }

    public static int GetResupplyPrice(int id)
    {
        var item = FindItem(id);
        // Example: max 10, stock 4 and reload price 3 give (10 − 4) × 3 = 18; a full item costs 0.
        return (item.maxSupplyCount - item.supplyCount) * item.supplyReloadPrice;
    }

    public static bool IsSupplyFull(int id)
    {
        var item = FindItem(id);
        return item.supplyCount >= item.maxSupplyCount;
    }

    /// <summary>
    /// False, and nothing changes, when the stock would go below zero.
    /// </summary>
    public static bool UpdateSupplyCount(int id, int delta)
    {
        var item = FindItem(id);
        if (item.supplyCount + delta < 0)
            return false;
        // A rise is capped at the maximum: with max 10, stock 8 and delta +5 the stock becomes 10
        // and the call still returns true.
        item.supplyCount = Math.Min(item.supplyCount + delta, item.maxSupplyCount);
        if (item.OnUpdateSupply != null)
            item.OnUpdateSupply();
        return true;
    }

    public static void ResupplyItem(int id)
    {
        var item = FindItem(id);
        // Goes through UpdateSupplyCount so OnUpdateSupply runs; ResupplyAll sets the counts
        // directly and runs no callback.
        UpdateSupplyCount(id, item.maxSupplyCount - item.supplyCount);
    }

    public static void ResupplyAll()
    {
        _instance._data.Items.ForEach(e => e.supplyCount = e.maxSupplyCount);
    }

    /// <summary>
    /// Each item of the party's room loses one point of durability.
    /// </summary>
    public static void WearItems()
    {
        // Uses the room of the finished party from the win screen data, not CurrentRoomType;
        // durability stops at 0.
        GetItemRoom((int)PartyData.WinScreenData.RoomType).ForEach(e => e.curHp = Math.Max(0, e.curHp - 1));
    }

    public void SetTableToSupply(UObjectBase table)
    {
        // A table is queued once; one already waiting keeps its place.
        if (!_tablesToSupply.Contains(table))
            _tablesToSupply.Add(table);
    }

    public static UObjectBase GetTableToSupply()
    {
        return _instance._tablesToSupply.FirstOrDefault();
    }

    /// <summary>
    /// The table this person restocks: the one given before, else the first queued table that
    /// no other person has taken.
    /// </summary>
    public static UObjectBase GetTableToSupplyPerson(GameObject person)
    {
        UObjectBase table;
        // A stored table is reused only while it is still queued; otherwise the person gets a
        // fresh pick.
        if (_instance._personTables.TryGetValue(person, out table) && _instance._tablesToSupply.Contains(table))
            return table;
        // Example: with queue A, B and A held by another person, this gives B; if every queued
        // table is held, it returns null and stores nothing.
        table = _instance._tablesToSupply.FirstOrDefault(e => !_instance._personTables.ContainsValue(e));
        if (table != null)
            _instance._personTables[person] = table;
        return table;
    }

    public static void RemoveCurrentSupplyTable()
    {
        // Takes the front of the queue, whoever holds it, and also frees that table's person.
        var table = GetTableToSupply();
        if (table != null)
            RemoveSupplyTable(table);
    }

    public static void RemoveSupplyTable(UObjectBase table)
    {
        _instance._tablesToSupply.Remove(table);
        // ToList copies the keys first, because removing from a dictionary while enumerating it
        // throws.
        foreach (var person in _instance._personTables.Where(e => e.Value == table).Select(e => e.Key).ToList())
            _instance._personTables.Remove(person);
    }

    public static void ClearTablesToSupply()
    {
        _instance._tablesToSupply.Clear();
        _instance._personTables.Clear();
    }

    public static UObjectBase GetLightToActivate()
    {
        return _instance._lightsToActivate.FirstOrDefault();
    }

    public static void RemoveCurrentLightActivate()
    {
        if (_instance._lightsToActivate.Count > 0)
            _instance._lightsToActivate.RemoveAt(0);
    }

    public static void ClearLightToActivate()
    {
        _instance._lightsToActivate.Clear();
    }
}
