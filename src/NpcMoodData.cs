/*
 * Keeps five mood values for an NPC in a Unity component and uses them to drive status-effect
 * choices. NpcMoodDataController adds an NpcMoodData component to the object returned by Clip in
 * its constructor. Init must follow construction, because the values stay at 0 until then. Each
 * Update call adds a delta and clamps the result to 0..100. The controller gates joyfulness
 * changes on the CanHaveFun status and uses UnityEngine.Random to choose between paired status
 * effects, some of which also lower joyfulness directly.
 */
using UnityEngine;
using System;

using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Npc;


public class NpcMoodData : MonoBehaviour
{

    public const float MIN_PARAM_VALUE = 0f;
    /// <summary>
    /// Upper bound for the clamp in each Update method; the lower clamp compares against a literal
    /// 0.
    /// </summary>
    public const float MAX_PARAM_VALUE = 100f;
    
    public float hunger;
    public float weariness;
    public float joyfulness;
    public float environment;
    public float quallity;
    
    // overall
    public float overall;

    private static bool randomSeeded;

	/// <summary>
	/// Computes overall while every field still holds its default of 0, so overall starts at 0.
	/// </summary>
	public NpcMoodData()
    {
        UpdateOwerall();
	}

    public void Init()
    {
        // Seeds Unity's global random generator on the first Init only, so every other use of
        // UnityEngine.Random follows from this seed.
        if (!randomSeeded)
        {
            randomSeeded = true;
            // Millisecond lies in 0..999, so the seed takes one of at most 1000 values.
            UnityEngine.Random.seed = DateTime.Now.Millisecond;
        }

        // Integer Range excludes its upper bound, so hunger starts in 55..69 and weariness,
        // environment and quallity start in 40..99, all as whole numbers stored in floats.
        hunger = UnityEngine.Random.Range(55, 70);
        weariness = UnityEngine.Random.Range(40, 100);
        joyfulness = UnityEngine.Random.Range(30, 30);
        environment = UnityEngine.Random.Range(40, 100);
        quallity = UnityEngine.Random.Range(40, 100);
    }


    public void UpdateHunger(float val)
    {
        // Adds the delta and then clamps; e.g. hunger 95 plus 10 gives 100, and hunger 5 minus 20
        // gives 0.
        hunger += val;
        
        if (hunger > MAX_PARAM_VALUE)
        {
            hunger = MAX_PARAM_VALUE;
        }
        if (hunger < 0)
        {
            hunger = 0;
        }
    }

    public void UpdateWeariness(float val)
    {
        weariness += val;
        
        if (weariness > MAX_PARAM_VALUE)
        {
            weariness = MAX_PARAM_VALUE;
        }
        if (weariness < 0)
        {
            weariness = 0;
        }
    }

    public void UpdateJoyfulness(float val)
    {
        // Uses the same add-and-clamp as the other updates but makes no CanHaveFun check, so
        // direct calls from the controller skip that gate.
        joyfulness += val;
        
        if (joyfulness > MAX_PARAM_VALUE)
        {
            joyfulness = MAX_PARAM_VALUE;
        }
        if (joyfulness < 0)
        {
            joyfulness = 0;
        }
    }

    public float GetJoyfulness()
    {
        return joyfulness;
    }

    public float GetHunger()
    {
        return hunger;
    }

	private void UpdateOwerall()
	{
		// Plain mean of the five values; e.g. 60, 70, 30, 70 and 70 give 60.
		overall = (hunger + weariness + joyfulness + environment + quallity) / 5;
	}
}

public class NpcMoodDataController
{
    private NpcBase parent;
    private NpcMoodData npcMood;
    
    
    public NpcMoodDataController(NpcBase aParent)
    {
        parent = aParent;
        // Each controller adds a new NpcMoodData component to the Clip object, so two controllers
        // for one NPC leave two components there.
        npcMood = parent.GetNpcCompsData().Clip.AddComponent<NpcMoodData>();
    }

    public void Init()
    {
        npcMood.Init();
    }

    public void UpdateHunger(float val)
    {
        npcMood.UpdateHunger(val);
    }
    
    public void UpdateWeariness(float val)
    {
        npcMood.UpdateWeariness(val);
    }
    
    public void UpdateJoyfulness(float val)
    {
        // Ignores the change unless CompareToStatus reports CanHaveFun for the parent, and
        // CheckJoyfulnessAction runs only when that check passes.
        if (!NpcStatusDataController.CompareToStatus(parent, NpcStatusDataController.StatusE.CanHaveFun))
        {
            return;
        }

        npcMood.UpdateJoyfulness(val);
        
        CheckJoyfulnessAction();
    }

    public float GetJoyfulness()
    {
        return npcMood.GetJoyfulness();
    }

    public bool IsHungry()
    {
        // Threshold 90 on the clamped 0..100 scale; hunger of exactly 90 counts as hungry.
        return npcMood.GetHunger() >= 90f;
    }

    public void HypeDislikeChance()
    {
        if (!parent.StatusData.IsLeavingParty)
        {
            // Integer Range(0, 100) yields 0..99, so only 51..99 pass: 49 of 100 outcomes swap
            // LikeEvent for DislikeEvent and cut joyfulness by 50, and the other 51 add
            // FinishPartyingHype.
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                StatusEffectController.RemoveByTid(parent, StatusEffectData.EffectTidE.LikeEvent);
                StatusEffectController.AddUnique(parent, StatusEffectData.EffectTidE.DislikeEvent);

                parent.AddLog("UpdateJoyfulness", "UpdateJoyfulness -50", false);
                // Calls the component directly and so bypasses the CanHaveFun check in
                // UpdateJoyfulness; clamping still applies, so 30 becomes 0.
                npcMood.UpdateJoyfulness(-50);
            }
            else
            {
                StatusEffectController.AddUnique(parent, StatusEffectData.EffectTidE.FinishPartyingHype);
            }
        }
    }

    public void CheckLeaveOrDislike()
    {
        if (!parent.StatusData.IsLeavingParty)
        {
            // Gives the same 49-to-51 split as HypeDislikeChance, but the non-dislike branch adds
            // FinishPartying instead.
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                StatusEffectController.RemoveByTid(parent, StatusEffectData.EffectTidE.LikeEvent);
                StatusEffectController.AddUnique(parent, StatusEffectData.EffectTidE.DislikeEvent);

                parent.AddLog("UpdateJoyfulness", "UpdateJoyfulness -50", false);
                npcMood.UpdateJoyfulness(-50);
            }
            else
            {
                StatusEffectController.AddUnique(parent, StatusEffectData.EffectTidE.FinishPartying);
            }
           
        }
    }

    public void GoForFoodOrGames()
    {
        // Float Range includes both ends, so about four in five calls add FoodEvent and the rest
        // add PlayGameEvent.
        if ( UnityEngine.Random.Range(0f, 1f) > 0.2f )
        {
            parent.AddLog("GoForFoodOrGames", "GoForFoodOrGames", false);
            StatusEffectController.AddUnique(parent, StatusEffectData.EffectTidE.FoodEvent);
        }
        else
        {
            StatusEffectController.AddUnique(parent, StatusEffectData.EffectTidE.PlayGameEvent);
        }
    }

    public bool CheckOverHipeLike()
    {
        float funVal = Assets.Scripts.Workshop.WindowsController.Instance.FunBarWindow.KoefFunCurrent();
        float diffVal = funVal - 1.2f;
        // Returns true with a chance of about funVal minus 1.2: funVal 1.5 gives roughly 0.3, any
        // funVal at or below 1.2 never passes, and 2.2 or more practically always does.
        if (diffVal > UnityEngine.Random.Range(0f, 1f))
        {
            return true;
        }
        return false;
    }

    public void CheckJoyfulnessAction()
    {
        float funVal = Assets.Scripts.Workshop.WindowsController.Instance.FunBarWindow.KoefFunCurrent();
        float diffVal = funVal + 0.3f;
    }
}
