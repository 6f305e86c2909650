/*
 * Proximity door with no animation: the base search timer calls OpenDoor when anything living is
 * nearby and CloseDoor when nothing is. Each call swaps Normal and Used at once and toggles the
 * box collider. Locking closes an open door and makes both calls return early until it is
 * unlocked.
 */
using Assets.Scripts.Controllers.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjDoorsAi : UObjectBase
    {
        private bool _isOpen;
        private GameObject _locked;
        private bool _isLocked;
        public override void Init(GameObject clip)
        {
            base.Init(clip);

            IsDoor = true;

            ActivationRadius = 20f;

            BoxcolliderComp.enabled = true;

            // _isOpen starts false, so the door begins closed with its collider on.
            Used.SetActive(_isOpen);
            Normal.SetActive(!_isOpen);

            OnLiveNearbyList.Add(OpenDoor);
            OnNoLiveNearbyList.Add(CloseDoor);

            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);

            _locked = Core.GameObjectManager.GOManager.GetChildByName(clip, "Locked");

        }

        public void CloseDoor()
        {
            if (!_isOpen || _isLocked) return;

            _isOpen = false;
            BoxcolliderComp.enabled = true;

            Used.SetActive(_isOpen);
            Normal.SetActive(!_isOpen);
        }

        public void OpenDoor()
        {
            if (_isOpen || _isLocked) return;

            BoxcolliderComp.enabled = false;
            _isOpen = true;

            Used.SetActive(_isOpen);
            Normal.SetActive(!_isOpen);
        }

        public void LockDoor(bool act = true)
        {
            // CloseDoor must run before _isLocked is set or its guard would skip it; unlocking a
            // closed door calls it, and it returns with no effect.
            if (_isOpen == act) CloseDoor();
            if (_locked != null) _locked.SetActive(act);
            _isLocked = act;
            SetLocked(act);
            Clip.gameObject.layer = act ? 11 : 12;  //al bloquear una puerta puede bloquear la visibilidad de nodos, un bloqueo es un bloqueo fisico, no un bloqueo visual.
        }
        private void OnDestroy()
        {
            Destruct();
        }
    }
}
