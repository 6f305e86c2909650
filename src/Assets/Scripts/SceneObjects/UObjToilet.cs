/*
 * A door-like toilet that opens while any live NPC is nearby and closes when none is. It swaps
 * between its Used (open) and DontUsed (closed) children and disables its box collider while open.
 * Init registers the ToiletNode child as a target in both the object's own list and
 * TargetController, hooks OpenDoor and CloseDoor into the nearby lists, and starts the periodic
 * search. The owned item's remaining durability is shown as the progress bar's maximum.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Windows;

namespace Assets.Scripts.SceneObjects
{
    public class UObjToilet : UObjectBase
    {
        private bool _isOpen = false;

        private GameObject _dontUsed;

        private TargetMono _toiletTarget;

        public UObjToilet()
        {
        }

        public override void Init(GameObject clip)
        {
            // overriding
            base.Init(clip);

            // In workshop play mode the toilet is locked, but the door setup below still runs.
            if (GameController.Instance.IsWorkshopPlayMode)
                SetLocked(true);

            // Without a Used child the rest of the setup is skipped, leaving the toilet with no
            // target, handlers or search.
            if (Used == null)
                return;

            IsDoor = true;
            ActivationRadius = 20f;
            BoxcolliderComp.enabled = true;

            _dontUsed = GOManager.GetChildByName(clip, "DontUsed");
            _toiletTarget = GOManager.GetChildByName(clip, "ToiletNode").GetComponent<TargetMono>();

            // The target is added to the object's own list and to TargetController; OnDestroy
            // removes it from the controller again.
            _targetList.Add(_toiletTarget);
            
            TargetController.AddTarget(_toiletTarget);

            // Starts closed, since _isOpen is false: DontUsed is shown and Used is hidden.
            Used.SetActive(_isOpen);
            _dontUsed.SetActive(!_isOpen);

            OnLiveNearbyList.Add(OpenDoor);
            OnNoLiveNearbyList.Add(CloseDoor);

            AddTimer(RefreshRateSearch, SearchAnyLiveInRange);
        }

        public override void UpdatePlayerItemData()
        {
            base.UpdatePlayerItemData();

            // Durability updates only for an item that has player data and is also found in the
            // party data.
            if (playerItemData == null)
                return;

            PartyItemData itemData = Assets.Scripts.Windows.ThemeSelectionWindow.Data.PartyData.GetItemDataWithID(playerItemData.id_item);
            if (itemData == null)
                return;

            UpdateDurability();
        }

        private void UpdateDurability()
        {
            double maxHP = playerItemData.maxHp;
            double hp = playerItemData.curHp;

            // Current over maximum HP, computed in doubles. For example, 30 of 120 gives 0.25 as
            // the bar's limit; a maximum of 0 yields infinity or NaN rather than an exception.
            float progressValue = (float) (hp/maxHP);
            GetUobjectUIController().GetProgressBarController().ChangeMaxAvailableProgress(progressValue);
        }

        public void CloseDoor()
        {
            // The guard makes repeated calls no-ops, so the state changes only on a real
            // transition.
            if (!_isOpen)
                return;

            _isOpen = false;
            BoxcolliderComp.enabled = true;

            Used.SetActive(_isOpen);
            _dontUsed.SetActive(!_isOpen);
        }

        private void OnDestroy()
        {
            Destruct();
            TargetController.DestructTarget(_toiletTarget);
        }

        public void OpenDoor()
        {
            if (_isOpen)
                return;

            // With the collider off the open toilet no longer blocks, and it is enabled again in
            // CloseDoor.
            BoxcolliderComp.enabled = false;
            _isOpen = true;

            Used.SetActive(_isOpen);
            _dontUsed.SetActive(!_isOpen);
        }
    }
}
