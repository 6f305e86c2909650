/*
 * Loads one ExternalBehavior asset per TreeBehE member from Resources and hands out named clones
 * of them. Init must run, directly or through Instance, before GetNew, which only reads the
 * dictionary that Init fills.
 */
using System.Collections.Generic;

using BehaviorDesigner.Runtime;

using UnityEngine;

public class BehaviourFarm
{
    #region Private_variables
    private static readonly BehaviourFarm _instance = new BehaviourFarm();
    private static bool _isInit = false;
    private static Dictionary<Assets.Scripts.Npc.BehaviourController.TreeBehE, ExternalBehavior> _behaviourFarmDict = new Dictionary<Assets.Scripts.Npc.BehaviourController.TreeBehE, ExternalBehavior>();
    #endregion

    #region Instance
    public static BehaviourFarm Instance
    {
        get
        {
            if (!_isInit)
                Init();

            return _instance;
        }
    }
    #endregion

    #region Public_methods
    /// <summary>
    /// Members without an asset under "BehaviorScripts/" plus their name are stored as null. Keys
    /// already present are skipped, so repeat calls do not throw. After loading, it fills
    /// BehaviourPool.
    /// </summary>
    public static void Init()
    {
        foreach (Assets.Scripts.Npc.BehaviourController.TreeBehE value in System.Enum.GetValues(typeof(Assets.Scripts.Npc.BehaviourController.TreeBehE)))
        {
            if (!_behaviourFarmDict.ContainsKey(value))
                _behaviourFarmDict.Add(
                    value,
                    (ExternalBehavior)Resources.Load("BehaviorScripts/" + value));
        }
        Assets.Scripts.Npc.BehaviourPool.Fill();
    }

    public static ExternalBehavior GetNew(Assets.Scripts.Npc.BehaviourController.TreeBehE val)
    {
        ExternalBehavior beh = null;

        _behaviourFarmDict.TryGetValue(val, out beh);

        if (beh == null)
            return null;

        // A clone is returned so each NPC runs its own copy. Its name is reset to the bare enum
        // name, which RunNewBehTree parses back to a TreeBehE.
        beh = (ExternalBehavior)MonoBehaviour.Instantiate(beh);
        if (beh != null)
        {
            beh.name = val.ToString();
        }

        return beh;
    }
    #endregion
}
