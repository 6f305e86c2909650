/*
 * Slides a vehicle along its local x axis and kills nearby NPCs, with a shorter start delay and a
 * randomized drive duration. Init schedules one Use and a RoadKill timer, then deactivates the
 * object. Use saves the world position so that ResetPosition, called when the tween completes, can
 * put Clip back. RoadKill runs on its own timer and searches a sphere around GetRaycastPosition
 * for living, killable NPCs.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjOutsideVehicleLeftToRightFast : UObjectBase
    {
        private GameObject particlesEmitter = null;
        private Vector3 defaultPosition;
        private GameObject wheels;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SearchMask = 512 + 2048 + 4096;
            particlesEmitter = GOManager.GetChildByName(Clip, "ParticlesEmitter");
            wheels = GOManager.GetChildByName(Clip, "Wheels");
            if (wheels != null) wheels.SetActive(true); //include rotate.boost
            // Integer Random.Range excludes the maximum, so Use fires after 300 to 2999 in
            // AddTimer's units.
            AddTimer(UnityEngine.Random.Range(300, 3000), Use);
            HitAndRunTimer();
            Deactivate();
        }

        public override void Use()
        {
            // This is the only place defaultPosition is set, so ResetPosition needs a Use to have
            // run first.
            defaultPosition = Clip.transform.position;
            DriveIn();
        }

       private void OnDestroy()
        {
            Destruct();
        }

        private void RoadKill()
        {
            Vector3 position = GetRaycastPosition();
            Collider[] npcs = Physics.OverlapSphere(position, 10f, 512);
            for (int i = 0; i < npcs.Length; i++)
            {
                if (this.gameObject.GetInstanceID() != npcs[i].gameObject.GetInstanceID())
                {
                    // Colliders on the layer that carry no NPC come back as null and are skipped
                    // by the next check.
                    NpcBase npcBase = NpcController.GetNpcFromObject(npcs[i].gameObject);

                    if (npcBase != null)
                    {
                        if (npcBase.StatusData.IsDead == false)
                        {
                            if (npcBase.StatusData.IsKillable)
                            {
                                // Accident, reported and covered are all flagged before KillNpc
                                // runs.
                                npcBase.StatusData.KilledWithAccident = true;
                                npcBase.StatusData.IsReportedToCops = true;
                                npcBase.StatusData.IsCovered = true;
                                NpcController.KillNpc(npcBase);
                                npcBase.ShowHorizontalRoadBloodTraceAndHideBody();
                            }
                        }
                    }
                }
            }
        }

        private void HitAndRunTimer()
        {
            AddTimer(2, RoadKill);
        }

        public void DriveIn()
        {
            // Integer Random.Range(4, 6) gives a duration of 4 or 5 seconds. The relative offset
            // of -1000 moves the object toward negative x despite the class name; for example, x
            // 500 ends at x -500.
            HOTween.To(transform, UnityEngine.Random.Range(4, 6), new TweenParms().Prop("localPosition", new Vector3(-1000, 0, 0), true)
                .Ease(EaseType.Linear)
                .OnComplete(ResetPosition));
        }

        private void ResetPosition()
        {
            Clip.transform.position = defaultPosition;
        }
    }
}
