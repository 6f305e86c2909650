/*
 * Keeps a static list of timed hype bonuses whose sum CalcAllFun adds to the fun total.
 * AddHipeAction appends an entry. Once StarUpdateTime registers UpdateHipeTime with FrameCreator,
 * each tick counts entries down by Time.deltaTime and drops those whose hype has reached zero.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Workshop;
using UnityEngine;

public class HipeController
{
    class HipeObject
    {
        public int hipe;
        public float time;

        public HipeObject(int hipe, float time)
        {
            this.hipe = hipe;
            this.time = time;
        }

        /// <summary>
        /// Hype is zeroed only on the tick after time runs out, so an entry still counts during the
        /// tick that takes it past zero.
        /// </summary>
        public void ProcessTime()
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
            }
            else
            {
                hipe = 0;
            }
        }
    }

    private static readonly HipeController _instance = new HipeController();
    public static HipeController Instance
    {
        get
        {
            return _instance;
        }
    }
    public HipeController()
    {

    }
    private List<HipeObject> _hipeObjectList = new List<HipeObject>();

    public static void StarUpdateTime()
    {
        FrameCreator.AddNormal(UpdateHipeTime);
    }

    public static void StopUpdateTime()
    {
        FrameCreator.RemoveNormal(UpdateHipeTime);
    }

    private static void UpdateHipeTime()
    {
        for (int i = 0; i < Instance._hipeObjectList.Count; i++)
        {
            Instance._hipeObjectList[i].ProcessTime();
            if (Instance._hipeObjectList[i].hipe <= 0)
            {
                Instance._hipeObjectList.Remove(Instance._hipeObjectList[i]);
            }
        }
    }

    public static int GetAllHipeAction()
    {
        var hipeActions = 0;
        for (int i = 0; i < Instance._hipeObjectList.Count; i++)
        {
            hipeActions += Instance._hipeObjectList[i].hipe;
        }
        return hipeActions;
    }

    public static void AddHipeAction(int hipe, float time)
    {
        var hipeObj = new HipeObject(hipe, time);
        Instance._hipeObjectList.Add(hipeObj);
    }

    public static void AddHipeActionPercentage(float time, int percentage)
    {
        // Adds a bonus equal to a share of the current total, truncated: 25 percent of 42 adds 10.
        AddHipeAction((int)(GetAllHipeAction() * (percentage / 100f)), time);
    }

    /// <summary>
    /// Stops the countdown as well as emptying the list; StarUpdateTime must be called again to
    /// resume it.
    /// </summary>
    public static void Clear()
    {
        StopUpdateTime();
        Instance._hipeObjectList.Clear();
    }
}
