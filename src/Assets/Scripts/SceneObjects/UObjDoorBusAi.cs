/*
 * Sliding bus door driven by proximity: the base search timer, with activation radius 20, calls
 * OpenDoor when anything living is near and CloseDoor when nothing is. Both run as two-step
 * HOTween moves of the Normal visual. _isOpen changes only when a move ends, and _isOpening and
 * _isClosing keep a second tween from starting. LockDoor closes an open door, shows the Locked
 * child and makes both requests return early.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjDoorBusAi : UObjectBase
    {
        private bool _isOpen;
        private bool _isOpening;
        private bool _isClosing;
        private GameObject _locked;
        private bool _isLocked;
        public override void Init(GameObject clip)
        {
            base.Init(clip);
			ActivationRadius = 20f;

            BoxcolliderComp.enabled = true;

            Used.SetActive(_isOpen);
            Normal.SetActive(!_isOpen);

			OnLiveNearbyList.Add (OpenDoor);
            OnNoLiveNearbyList.Add(CloseDoor);

            AddTimer(RefreshRateSearch,SearchAnyLiveInRange ,false);

            _locked = Core.GameObjectManager.GOManager.GetChildByName(clip, "Locked");

        }

        public void CloseDoor()
        {
            // A close request during opening returns here, because _isOpen stays false until the
            // slide ends.
            if (!_isOpen || _isLocked) return;

            BoxcolliderComp.enabled = true;
            if (!_isClosing) CloseProcess();
        }

        public void OpenDoor()
        {
            // An open request during closing also returns here, since _isOpen stays true until the
            // door is back in place.
            if (_isOpen || _isLocked) return;

            BoxcolliderComp.enabled = false;
            if (!_isOpening) OpenProcess();

        }

        private void OpenProcess()
        {

            _isOpening = true;
			// First the panel drops to y = -2 in 0.1 s, then slides to x = -20 over 0.5 s, keeping
			// its current z.
			HOTween.To(Normal.transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(0, -2, Normal.transform.localPosition.z))
                .Ease(EaseType.Linear)
                .OnComplete(() =>
                {
					HOTween.To(Normal.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(-20, -2, Normal.transform.localPosition.z))
                        .Ease(EaseType.Linear)
                        .OnComplete(() =>
                        {
                            _isOpen = true;
                            _isOpening = false;
                            // A door locked while still opening closes as soon as it is open.
                            if (_isLocked)
                            {
                                BoxcolliderComp.enabled = true;
                                if (!_isClosing) CloseProcess();
                            }
                        }));
                }));
        }

        private void CloseProcess()
        {
            _isClosing = true;
			// Reverse path: slide back to x = 0 over 0.5 s, then rise to y = 0 in 0.1 s.
			HOTween.To(Normal.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, -2, Normal.transform.localPosition.z))
                .Ease(EaseType.Linear)
                .OnComplete(() =>
                {
					HOTween.To(Normal.transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(0, 0, Normal.transform.localPosition.z))
                        .Ease(EaseType.Linear)
                        .OnComplete(() =>
                        {
                            _isOpen = false;
                            _isClosing = false;
                        }));
                }));
        }
        public void LockDoor(bool act = true)
        {
            // CloseDoor runs before _isLocked is set, since its lock guard would otherwise skip
            // it; unlocking a closed door calls it and it returns at once.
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
