/*
 * Runs one configurable NPC action from a Behavior Designer tree: it either changes party state
 * (payments, cash, supplies, lights, targets, status effects) or checks a condition. OnAwake reads
 * the NPC list once from the shared variable named by NpcCacheVar. On each start, OnStart resets
 * the flags and runs the action chosen by act on every NPC in that list, all within that one call.
 * OnUpdate then turns the two flags into a task status. Success is the default, and only the
 * branches that write _result can make the task fail.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Objects;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using static Assets.Scripts.Windows.ThemeSelectionWindow.Data.PartyData;
using Assets.Scripts.Workshop;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// Puts the task under the NpcAi category in the Behavior Designer task browser.
/// </summary>
[TaskCategory("NpcAi")]
public class RunTycoonAction : Conditional
{
    /// <summary>
    /// Picks the branch of ProcessNpc that runs, and each member is handled by exactly one branch.
    /// Members are matched by name, so reordering them changes no behaviour in this class.
    /// </summary>
    public enum ActionE
    {
        AddFun,
        PayForFood,
        AddDislike,
        AddFullDislike,
        GetSupplyNodeFromTable,
        SupplyTable,
        GetTargetForStuff,
        AddCash,
        LockedPersonButton,
        AddLike,
        GetTargetNearLight,
        ActivateLight,
        CashValue,
        UpdateJoy,
        AddFee,
        DisabledPersonButton,
        MakePersonLeave,
        RichPayForParty,
        CompleteParty,
        FreeTargetedNpc,
        StealItem,
        LoseRandomMoney,
        RandomPay,
        PayForGame,
        SupplyTablePerson,
        GetSupplyNodeFromTablePerson,
        NoAvailableFood,
        OverHipeLike,
        ShowTargetRaycast,
        PayForFoodMax,
        HideTargetRaycast,
        DisappointmentByMod,
        DisappointmentByPlace,
        AddVisitor,
        RemoveCurrentSupplyTable,
        PutOutTheFire,
        CleanUobject,
    }

    /// <summary>
    /// Public so it can be set per task instance in the behavior tree.
    /// </summary>
    public ActionE act;
    /// <summary>
    /// Read only by UpdateJoy (joy change), CashValue (amount added to cash and profit) and
    /// RandomPay (base amount before randomising).
    /// </summary>
    public int actValue;
    /// <summary>
    /// Used only by MakePersonLeave, with a strict less-than comparison in world units.
    /// </summary>
    public int distanceToLeave;

    /// <summary>
    /// Name of the shared variable holding the NPC list. FreeTargetedNpc also looks up this same
    /// name on the first NPC's own behavior tree.
    /// </summary>
    public string NpcCacheVar = "NpcBaseScript";
    /// <summary>
    /// Read only by MakePersonLeave, which measures distances from the first entry of this list.
    /// Both names default to the same variable.
    /// </summary>
    public string ParentNpcCacheVar = "NpcBaseScript";

    /// <summary>
    /// Starts as an empty list, so if the shared variable is missing the task completes at once
    /// with Success.
    /// </summary>
    private List<NpcBaseAi> _aiCompList = new List<NpcBaseAi>();
    /// <summary>
    /// Only PayForFood, PayForFoodMax, PayForGame, AddVisitor, OverHipeLike and ShowTargetRaycast
    /// write this. OnStart resets it to true.
    /// </summary>
    private bool _result = true;
    /// <summary>
    /// Any non-empty list passes through a branch that sets this, and an empty list sets it
    /// directly. So the first OnUpdate after a normal OnStart already reports Success or Failure.
    /// </summary>
    private bool _actIsCompleted;

    private SharedNpcBaseAi _sharedAiComp;
    private SharedNpcBaseAi _parentSharedAiComp;
    private NpcBaseAi _sourceNpcComp;

    /// <summary>
    /// Resolves components and the NPC list once per task. Later starts reuse the list obtained
    /// here rather than reading the variable again.
    /// </summary>
    public override void OnAwake()
    {
        _sourceNpcComp = gameObject.GetComponent<NpcBaseAi>();

        // Explicit cast, so a variable of another shared type under this name throws here.
        _sharedAiComp = (SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        _parentSharedAiComp = (SharedNpcBaseAi) Owner.GetVariable(ParentNpcCacheVar);

        // With no variable found, _aiCompList keeps its empty default.
        if (_sharedAiComp != null)
        {
            _aiCompList = _sharedAiComp.Value;
        }
    }

    /// <summary>
    /// Applies the configured action to each NPC in turn.
    /// </summary>
    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        // An empty list still has to complete the task, otherwise OnUpdate would report Running
        // indefinitely.
        if (aiCompList.Count == 0)
        {
            _actIsCompleted = true;
        }
        // Branches that set _result both ways, such as OverHipeLike and ShowTargetRaycast, leave
        // the value from the last NPC processed.
        foreach (NpcBaseAi npcAi in aiCompList)
        {
            ProcessNpc(npcAi);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        if (act == ActionE.AddFun)
        {
            AudioController.Instance.PlayAudio("like");
            StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.JoyEvent);
            _actIsCompleted = true;
        }
        else if (act == ActionE.PayForFood)
        {
            // PayForFood charges the NPC for the item behind its current target. The payment
            // succeeds only if the price is affordable and one unit of supply can be taken.
            bool paymentOk = false;
            bool canPay = false;
            // GetCurrentTarget is dereferenced without a null check. parentUObj is the object
            // whose supply is spent.
            UObjectBase uObj = npcAi.Npc.GetCurrentTarget().parentUObj;
            
            if (uObj != null)
            {
                var price = npcAi.Npc.GetCurrentTarget().price;

                // Inclusive comparison: with PaymentPerPerson 50, a price of 50 is accepted.
                if (price <= CalculationController.PaymentPerPerson)
                {
                    canPay = true;
                    npcAi.Npc.ParamsData.PriceToPay = price;
                    // Quest progress gets the price, and only affordable prices are reported.
                    QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.CheckTable,
                        price);
                }

                if (canPay)
                {
                    // Takes one unit of supply. The returned flag, not the price check alone,
                    // decides whether the payment counts.
                    paymentOk = PlayerItemDataController.UpdateSupplyCount(uObj.playerItemId, -1);

                    uObj.UpdatePlayerItemData();

                    // The supply button is refreshed only while the food slot is the active tool.
                    if (WindowsController.Instance.ToolWindow.GetCurrentSlotType() == SlotButton.SlotTypeE.Food)
                    {
                        uObj.GetUobjectUIController().CheckAiTypeAndEnableSupplyBtn();
                    }
                }
            }

            // Reached when there is no parent object, the price is too high, or the supply update
            // returns false. Each of these counts one missing food for quests and fails the task.
            if (paymentOk && canPay != false)
            {
                StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.CashEvent);
                AudioController.Instance.PlayAudio("coin");
            }
            else
            {
                StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.FinishPartyingFood);
                QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.MissingFoodCount, 1);
                _result = false;
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.AddVisitor)
        {
            // Runs once per NPC, so a list of three adds three visitors and three invited people.
            CalculationController.VisitorsCountOnParty++;
            CalculationController.AddInvitedPeopleCount(1);

            _result = true;
            _actIsCompleted = true;
        }
        else if (act == ActionE.DisappointmentByMod)
        {
            StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.FinishByMood);
            _actIsCompleted = true;
        }
        else if (act == ActionE.DisappointmentByPlace)
        {
            StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.FinishPartying);
            _actIsCompleted = true;
        }
        else if (act == ActionE.PayForFoodMax)
        {
            // PayForFoodMax charges the supply price of a nearby table or air hockey object, with
            // no affordability check.
            bool paymentOk = false;
            
            // Tables take priority, and air hockey is only searched when no table is in range.
            UObjectBase uObj = (UObjectBase)UObjectsController.GetUObjectByTypeInRange(npcAi.Npc, UObjectBase.ObjectAiTypeE.Table);
            if (uObj == null)
            {
                uObj = (UObjectBase)UObjectsController.GetUObjectByTypeInRange(npcAi.Npc, UObjectBase.ObjectAiTypeE.AirHockey);
            }
            
            if (uObj!= null)
            {
                var price = PlayerItemDataController.GetSupplyPrice(uObj.playerItemId);
                // PriceToPay is overwritten, while PricePayed accumulates across payments. Paying
                // 30 then 40 leaves PriceToPay 40 and PricePayed 70.
                npcAi.Npc.ParamsData.PriceToPay = price;
                npcAi.Npc.ParamsData.PricePayed += price;
                
                Debug.Log("maxSupplyCount " + uObj.playerItemData.maxSupplyCount);
                // A maxSupplyCount of 0 means no supply is taken, and the payment is treated as
                // successful.
                if (uObj.playerItemData.maxSupplyCount == 0)
                {
                    paymentOk = true;
                }
                else
                {
                    paymentOk = PlayerItemDataController.UpdateSupplyCount(uObj.playerItemId, -1);
                }

                uObj.UpdatePlayerItemData();
                uObj.GetUobjectUIController().CheckAiTypeAndEnableSupplyBtn();
            }
            else
            {
                Debug.Log("uObj NULL");
            }

            // If no object was in range, paymentOk stays false and the task fails.
            if (paymentOk)
            {
                StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.CashEvent);
                AudioController.Instance.PlayAudio("coins_big_cash");
            }
            else
            {
                Debug.Log("successfull false");
                _result = false;
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.PayForGame)
        {
            bool paymentOk = false;
            bool canPay = false;
            
            // PayForGame looks only for air hockey and never changes supply counts.
            UObjectBase uObj = UObjectsController.GetUObjectByTypeInRange(npcAi.Npc, UObjectBase.ObjectAiTypeE.AirHockey);
            if (uObj != null)
            {
                var price = PlayerItemDataController.GetSupplyPrice(uObj.playerItemId);

                // Strict comparison: with PaymentPerPerson 50, a game priced 50 is refused,
                // whereas PayForFood would accept the same price.
                if (price < CalculationController.PaymentPerPerson)
                {
                    canPay = true;
                    npcAi.Npc.ParamsData.PriceToPay = price;
                }
            }

            if (canPay)
            {
                StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.CashEvent);
                AudioController.Instance.PlayAudio("coin");
            }
            else
            {
                AudioController.Instance.PlayAudio("dislike");
                StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.FullDislikeEvent);
                StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.FinishPartyingGame);
                _result = false;
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.UpdateJoy)
        {
            // actValue is passed straight through, so its sign decides whether joy rises or falls.
            npcAi.Npc.GetNpcMoodDataController().UpdateJoyfulness(actValue);
            StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.UpdateJoy);
            _actIsCompleted = true;
        }
        else if (act == ActionE.AddDislike)
        {
            AudioController.Instance.PlayAudio("dislike");
            StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.DislikeEvent);
            _actIsCompleted = true;
        }
        else if (act == ActionE.AddFullDislike)
        {
            AudioController.Instance.PlayAudio("dislike");
            StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.FullDislikeEvent);
            _actIsCompleted = true;
        }
        else if (act == ActionE.NoAvailableFood)
        {
            StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.FinishPartyingFood);
            _actIsCompleted = true;
        }
        else if (act == ActionE.GetSupplyNodeFromTable)
        {
            // The cast assumes the supply table is a UObjTable and throws for any other object
            // type.
            UObjTable uObj = (UObjTable) PlayerItemDataController.GetTableToSupply();
            if (uObj != null)
            {
                TargetMono node = uObj.GetSupplyNode();
                if (node != null)
                {
                    TargetController.SetTargetNpc(node, npcAi.Npc);
                }
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.GetSupplyNodeFromTablePerson)
        {
            // The table is looked up for the first NPC in the shared list, not for npcAi, but the
            // target is set on npcAi.
            UObjTable uObj =
                (UObjTable) PlayerItemDataController.GetTableToSupplyPerson(_sharedAiComp.Value[0].gameObject);
            if (uObj != null)
            {
                TargetMono node = uObj.GetSupplyNode();
                if (node != null)
                {
                    TargetController.SetTargetNpc(node, npcAi.Npc);

                    // The timer sign appears only once a node has actually been assigned.
                    uObj.ChangeProgressBarState(ProgressBarController.SignStatesE.Timer);
                }
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.SupplyTable)
        {
            UObjectBase uObj = PlayerItemDataController.GetTableToSupply();
            if (uObj != null)
            {
                // The integer overload of Random.Range excludes its upper bound, so this yields 0
                // or 1 with equal chance.
                int sound = Random.Range(0, 2);
                string soundName = sound != 0 ? "pour_water" : "place_dishes";
                AudioController.Instance.PlayAudio(soundName);
                
                UObjectsController.SupplyObject(uObj);
                uObj.GetUobjectUIController().HideUObjTypeSign();
                // Removal here goes through the current-table slot, while SupplyTablePerson
                // removes the exact object it supplied.
                PlayerItemDataController.RemoveCurrentSupplyTable();
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.SupplyTablePerson)
        {
            // Like GetSupplyNodeFromTablePerson, this resolves the table from the first list
            // entry.
            UObjectBase uObj = PlayerItemDataController.GetTableToSupplyPerson(_sharedAiComp.Value[0].gameObject);
            if (uObj != null)
            {
                int sound = Random.Range(0, 2);
                string soundName = sound != 0 ? "pour_water" : "place_dishes";
                AudioController.Instance.PlayAudio(soundName);
                
                UObjectsController.SupplyObject(uObj);
                uObj.GetUobjectUIController().HideUObjTypeSign();
                PlayerItemDataController.RemoveSupplyTable(uObj);
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.RemoveCurrentSupplyTable)
        {
            // Drops the current supply table from the list without supplying it.
            UObjectBase uObj = PlayerItemDataController.GetTableToSupply();
            if (uObj != null)
            {
                PlayerItemDataController.RemoveSupplyTable(uObj);
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.GetTargetForStuff)
        {
            // The target is read from the tool window's active point, and nothing happens when no
            // point is set.
            TargetMono node = WindowsController.Instance.ToolWindow.activePoint;
            if (node != null)
            {
                TargetController.SetTargetNpc(node, npcAi.Npc);
                
                // A new empty GameObject is created on every run and serves as the endpoint of the
                // vision ray.
                GameObject visionLinkPos = new GameObject();
                visionLinkPos.transform.position =
                    WindowsController.Instance.ToolWindow.GetActivePoint().transform.position;
                npcAi.Npc.ShowVisionRayToTarget(visionLinkPos);
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.CashValue)
        {
            AudioController.Instance.PlayAudio("coin");
            // Sets the cash flag directly instead of adding a status effect. A negative actValue
            // reduces both cash and profit.
            npcAi.Npc.StatusData.CashEvent = true;
            PlayerDataController.ChangeCashCnt(actValue);
            CalculationController.UpdateProfit(actValue);
            
            _actIsCompleted = true;
        }
        else if (act == ActionE.AddCash)
        {
            AudioController.Instance.PlayAudio("coin");
            StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.CashEvent);
            _actIsCompleted = true;
        }
        else if (act == ActionE.AddFee)
        {
            StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.FeeEvent);
            _actIsCompleted = true;
        }
        else if (act == ActionE.AddLike)
        {
            AudioController.Instance.PlayAudio("like");
            StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.LikeEvent);
            _actIsCompleted = true;
        }
        else if (act == ActionE.LockedPersonButton)
        {
            // Per-NPC person id, so each NPC in the list locks its own button.
            WindowsController.Instance.ToolWindow.LockedPersonButton(
                NpcController.GetPersonId(npcAi.Npc));
            _actIsCompleted = true;
        }
        else if (act == ActionE.DisabledPersonButton)
        {
            WindowsController.Instance.ToolWindow.DisabledPersonButton(
                NpcController.GetPersonId(npcAi.Npc));
            _actIsCompleted = true;
        }
        else if (act == ActionE.GetTargetNearLight)
        {
            UobjLightAi nearLight = (UobjLightAi) PlayerItemDataController.GetLightToActivate();
            if (nearLight != null)
            {
                // Takes the first node within 30 units of the light's raycast position.
                var node = TargetController.GetNodesListNearTargetPoint(nearLight.GetRaycastPosition(), 30f)
                    .FirstOrDefault();
                if (node == null)
                {
                    // With no nearby node, a target is created at a random offset of -20 to 19
                    // units on x and y, with z unchanged.
                    Vector3 vector3 = new Vector3(Random.Range(-20, 20), Random.Range(-20, 20), 0);
                    node = TargetController.CreateNewTargetForEvent(nearLight.GetRaycastPosition() + vector3);
                }

                TargetController.SetTargetNpc(node, npcAi.Npc);
                // The ray points at the light's Clip object, not at the movement target.
                npcAi.Npc.ShowVisionRayToTarget(nearLight.Clip);
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.ActivateLight)
        {
            UobjLightAi lightToActivate = (UobjLightAi) PlayerItemDataController.GetLightToActivate();
            if (lightToActivate != null)
            {
                // Activation and removal both happen only when a light was found.
                lightToActivate.Activate();
                PlayerItemDataController.RemoveCurrentLightActivate();
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.MakePersonLeave)
        {
            // The loop does not use npcAi, so with N entries in the list it runs N times. Null
            // entries are skipped, and distance is measured from the first entry of the parent
            // list.
            for (int i = 0; i < _sharedAiComp.Value.Count; i++)
            {
                if (_sharedAiComp.Value[i] != null &&
                    Vector3.Distance(_parentSharedAiComp.Value[0].transform.position,
                        _sharedAiComp.Value[i].transform.position) < distanceToLeave)
                {
                    BehaviourController.LoadAndRunTree(_sharedAiComp.Value[i].Npc.BaseAiComp,
                        BehaviourController.TreeBehE.LeavePartyBeh);
                }
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.FreeTargetedNpc)
        {
            // Reads the NPC list stored on the first NPC's own tree and restarts every NPC in it
            // with the default behaviour.
            SharedNpcBaseAi parentSharedBase =
                (SharedNpcBaseAi) _sharedAiComp.Value[0].BehaviourTree.GetVariable(NpcCacheVar);

            if (parentSharedBase != null)
            {
                for (int i = 0; i < parentSharedBase.Value.Count; i++)
                {
                    BehaviourController.LoadAndRunTree(parentSharedBase.Value[i].Npc.BaseAiComp,
                        BehaviourController.TreeBehE.DefaultForAllBeh);
                }
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.RichPayForParty)
        {
            // RichPayForParty pays a random amount based on the equipment cost of the current room
            // type.
            int value = PlayerItemDataController.GetCostEquip((int) WinScreenData.RoomType);

            // With a cost of 1250 this picks from 1250 to 2499, for example 1873.
            value = Random.Range(value, value * 2);

            // Integer division then multiplication rounds down to hundreds, so 1873 becomes 1800.
            value = value / 100;
            value = value * 100;

            AudioController.Instance.PlayAudio("coins_big_cash");
            PlayerDataController.ChangeCashCnt(value);
            CalculationController.UpdateProfit(value);
            _actIsCompleted = true;
        }
        else if (act == ActionE.RandomPay)
        {
            int value = actValue;

            // With actValue 500 this picks from 250 to 999, for example 730, which the next two
            // lines turn into 700. Any amount below 100 ends up as 0.
            value = Random.Range(value / 2, value * 2);

            value = value / 100;
            value = value * 100;

            AudioController.Instance.PlayAudio("coins_big_cash");
            PlayerDataController.ChangeCashCnt(value);
            CalculationController.UpdateProfit(value);
            StatusEffectController.AddUnique(npcAi.Npc, StatusEffectData.EffectTidE.RandomCash);
            _actIsCompleted = true;
        }
        else if (act == ActionE.CompleteParty)
        {
            // Called once per NPC in the list.
            GameController.Instance.CompleteParty();
            _actIsCompleted = true;
            
        }
        else if (act == ActionE.StealItem)
        {
            // StealItem changes nothing and only marks the action complete.
            _actIsCompleted = true;
        }
        else if (act == ActionE.LoseRandomMoney)
        {
            int value = PlayerItemDataController.GetCostEquip((int) WinScreenData.RoomType);

            // Both bounds are negative, so the change to cash is a loss. With a cost of 1200 the
            // bounds are -300 and -400.
            value = Random.Range(-value / 4, -value / 3);

            // C# integer division truncates toward zero, so -350 becomes -300. Losses shrink
            // toward the next hundred, and a loss smaller than 100 becomes 0.
            value = value / 100;
            value = value * 100;

            PlayerDataController.ChangeCashCnt(value);
            CalculationController.UpdateProfit(value);
            _actIsCompleted = true;
        }
        else if (act == ActionE.OverHipeLike)
        {
            // The result mirrors the mood check directly.
            if (npcAi.Npc.GetNpcMoodDataController().CheckOverHipeLike())
            {
                _result = true;
            }
            else
            {
                _result = false;
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.ShowTargetRaycast)
        {
            // Fails the task when the NPC has no current target, so a tree can branch on it.
            if (npcAi.Npc.GetCurrentTarget() != null)
            {
                npcAi.Npc.ShowVisionRayToTarget(npcAi.Npc.GetCurrentTarget().gameObject);
                _result = true;
            }
            else
            {
                _result = false;
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.HideTargetRaycast)
        {
            // This is the only branch that checks npcAi and its Npc for null.
            if (npcAi != null && npcAi.Npc != null)
            {
                npcAi.Npc.HideVisionRayToTarget();
            }


            _actIsCompleted = true;
        }
        else if (act == ActionE.PutOutTheFire)
        {
            // Needs both a current target and its parent object, and otherwise just completes.
            if (npcAi.Npc.GetCurrentTarget() != null && npcAi.Npc.GetCurrentTarget().parentUObj != null)
            {
                npcAi.Npc.GetCurrentTarget().parentUObj.PutOutTheFire();
            }

            _actIsCompleted = true;
        }
        else if (act == ActionE.CleanUobject)
        {
            if (npcAi.Npc.GetCurrentTarget() != null && npcAi.Npc.GetCurrentTarget().parentUObj != null)
            {
                // Destructs the target's parent object itself, not just the target node.
                npcAi.Npc.GetCurrentTarget().parentUObj.Destruct();
            }
            _actIsCompleted = true;
        }
       
    }

    /// <summary>
    /// The flags are reset before ProcessList because the branches it runs set them. Any order the
    /// other way round would lose the new result.
    /// </summary>
    public override void OnStart()
    {
        _actIsCompleted = false;
        _result = true;
        ProcessList(_aiCompList);
    }

    /// <summary>
    /// Maps the flags to a status: completed and true gives Success, completed and false gives
    /// Failure, otherwise Running.
    /// </summary>
    public override TaskStatus OnUpdate()
    {
        if (_actIsCompleted)
        {
            if (_result)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
        else
        {
            return TaskStatus.Running;
        }
    }
}
