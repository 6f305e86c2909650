/*
 * Sends a road vehicle sliding along its local x axis once, after a random delay, and kills any
 * NPCs near it. Init looks up child objects, schedules a single Use and a RoadKill timer, and then
 * deactivates the object. Use saves the current world position before DriveIn starts the tween.
 * The tween's completion calls ResetPosition, which depends on that saved position. RoadKill runs
 * on its own timer, independent of the drive, and searches around GetRaycastPosition.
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
    //компонент для легкового транспорта (подбегает направо на средней скорости, колеса вращаются)
    public class UObjOutsideVehicleLeftToRight : UObjectBase
    {

        private GameObject particlesEmitter = null;
        private Vector3 defaultPosition;
        private GameObject wheels;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SearchMask = 512 + 2048 + 4096; //512 - npcLayer
            particlesEmitter = GOManager.GetChildByName(Clip, "ParticlesEmitter");
            wheels = GOManager.GetChildByName(Clip, "Wheels");
            if (wheels != null) wheels.SetActive(true); //include rotate.boost
            // With int arguments, Random.Range excludes the upper bound, so the delay is between
            // 3600 and 17999 in AddTimer's units.
            AddTimer(UnityEngine.Random.Range(3600, 18000), Use);
            HitAndRunTimer();
            Deactivate();
        }

        public override void Use()
        {
            // Captured at Use time, not in Init, so the reset returns the object to where the
            // drive began. Without a prior Use the field stays Vector3.zero.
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
            // Searches a radius of 10 around the raycast position, limited to layer bit 512, the
            // bit the SearchMask comment names as the npc layer.
            Collider[] npcs = Physics.OverlapSphere(position, 10f, 512);
            for (int i = 0; i < npcs.Length; i++)
            {
                if (this.gameObject.GetInstanceID() != npcs[i].gameObject.GetInstanceID())
                {
                    NpcBase npcBase = NpcController.GetNpcFromObject(npcs[i].gameObject);

                    if (npcBase != null)
                    {
                        // Only NPCs that are alive and killable receive the accident flags and are
                        // killed.
                        if (npcBase.StatusData.IsDead == false)
                        {
                            if (npcBase.StatusData.IsKillable)
                            {
                                // The flags are written before KillNpc, so they are already set
                                // while the kill is handled.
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
            // The trailing true makes the HOTween property relative, so the object moves 1000
            // units toward positive x over 5 seconds at constant speed; for example, x 200 ends at
            // x 1200.
            HOTween.To(transform, 5f, new TweenParms().Prop("localPosition", new Vector3(1000,0,0), true)
                .Ease(EaseType.Linear)
                .OnComplete(ResetPosition));
        }

        private void ResetPosition()
        {
            Clip.transform.position = defaultPosition;
        }
    }
}
