/*
 * Provides the start-of-game item list through a singleton held in a static readonly field.
 */
using static Assets.Scripts.Item.ItemTemplate;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using System.Collections.Generic;
using UnityEngine;

public class StartItemController
{

    private static readonly StartItemController instance = new StartItemController();
    private List<StartItem> startItemList = new List<StartItem>();

    public class StartItem
    {
        public int itemid;
        public Vector2 position;
        public ThemeSelectionWindow.RoomTypeE room;

        public StartItem(int id, Vector2 pos, ThemeSelectionWindow.RoomTypeE r)
        {
            itemid = id;
			position = pos;
            room = r;
        }

    }

    public StartItemController()
    {

    }

    public static StartItemController Instance
    {
        get
        {
            return StartItemController.instance;
        }
    }

    /// <summary>
    /// Clears the list before adding, so repeated calls leave exactly one entry: item 2 at (260,
    /// 215) in the Squat room.
    /// </summary>
    public void RegisterStartItems()
    {
        startItemList.Clear();
        startItemList.Add(new StartItem(2,
            new Vector2(260, 215),
			ThemeSelectionWindow.RoomTypeE.Squat));
    }

    /// <summary>
    /// Returns the singleton's live list, not a copy, so changes made by callers are seen by every
    /// later reader.
    /// </summary>
    public static List<StartItem> GetItemList()
    {
        return StartItemController.Instance.startItemList;
    }

}
