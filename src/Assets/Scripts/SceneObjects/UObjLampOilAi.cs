/*
 * Turns the object into a fire hazard at its raycast position. Use swaps to the active sprite,
 * whose animation event schedules RoadKill. After DELAY it shows the used sprite and removes every
 * timer, which also ends the killing. RoadKill kills every killable, living NPC within 12 units
 * and marks each as an accident that is covered and reported to the police.
 */
#region

using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;

#endregion

namespace Assets.Scripts.SceneObjects
{
    public class UObjLampOilAi : UObjectBase
    {
        private tk2dSpriteAnimator _activeAnim;

        private const int DELAY = 800;

        public UObjLampOilAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SearchMask = 0x1a00;
            _activeAnim = Active.GetComponent<tk2dSpriteAnimator>();
            StatusBarText = Core.Localization.Lang.Transl("set a fire");

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(true);
            // The kill timer starts only when the animation reaches its event frame, not when Use
            // is called.
            _activeAnim.AnimationEventTriggered = (a, b, c) => HitAndRunTimer();

            AddTimer(DELAY, () =>
            {
                Active.SetActive(false);
                Used.SetActive(true);
                // Removes the RoadKill timer as well, so the fire kills only during the 800 units
                // before the used sprite appears.
                DeleteTimers();
            }, true);
        }

        private void RoadKill()
        {
            var position = GetRaycastPosition();
            var arr = Physics.OverlapSphere(position, 12, 512);
            for (var i = 0; i < arr.Length; i++)
            {
                if (gameObject.GetInstanceID() == arr[i].gameObject.GetInstanceID()) continue;
                var returnNpc = NpcController.GetNpcFromObject(arr[i].gameObject);
                // Skips non-NPC colliders, dead NPCs and NPCs marked not killable; unlike the
                // knight, no blood trace is shown.
                if (returnNpc == null || returnNpc.StatusData.IsDead || !returnNpc.StatusData.IsKillable) continue;
                returnNpc.StatusData.KilledWithAccident = true;
                returnNpc.StatusData.IsReportedToCops = true;
                returnNpc.StatusData.IsCovered = true;
                
                NpcController.KillNpc(returnNpc);
            }
        }

        private void HitAndRunTimer()
        {
            AddTimer(2, RoadKill);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
