/*
 * Makes a bed cover that keeps checking for dead NPCs within 25 units and switches to its
 * blood-stained Used look once one is found.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjBedCoverAi : UObjectBase
    {
        public UObjBedCoverAi ()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            SetLocked(true);
            ActivationRadius = 25;
            OnDeadNearbyList.Add(SetBlooded);

            AddTimer(RefreshRateSearch, SearchAnyDeadInRange, false);
            Normal.SetActive(true);
            Used.SetActive(false);
            SearchMask = 2560;
        }
        
        public void SetBlooded()
        {
            // Stops the search timer so the look changes only once.
            DeleteTimers();
            Normal.SetActive(false);
            Used.SetActive(true);
        }

        void OnDestroy ()
        {
            Destruct ();
        }
    }
}
