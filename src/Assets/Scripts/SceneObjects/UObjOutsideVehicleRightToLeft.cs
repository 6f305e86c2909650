/*
 * Moves a vehicle once along its local x axis and kills NPCs caught near it. Init finds the wheels
 * and emitter children, schedules one Use after a long random delay, starts the RoadKill timer and
 * deactivates the object. Use records the world position, and DriveIn's tween completion calls
 * ResetPosition to return Clip there. RoadKill kills every living, killable NPC collider within
 * radius 10 on layer 512, except this object.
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
    //компонент для легкового транспорта (подбегает налево на средней скорости, колеса вращаются)
    public class UObjOutsideVehicleRightToLeft : UObjectBase
    {
        private GameObject particlesEmitter = null;
        private GameObject wheels;
        private Vector3 defaultPosition;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SearchMask = 512 + 2048 + 4096; //512 - npcLayer
            particlesEmitter = GOManager.GetChildByName(Clip, "ParticlesEmitter");
            wheels = GOManager.GetChildByName(Clip, "Wheels");
            if (wheels != null) wheels.SetActive(true);
            // Integer Random.Range means 3600 to 17999 units pass before the drive.
            AddTimer(UnityEngine.Random.Range(3600, 18000), Use);
            HitAndRunTimer();
            Deactivate();
        }

        public override void Use()
        {
            // Must be set before DriveIn, because the tween's OnComplete reads it through
            // ResetPosition.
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
                // Compares instance IDs so that a collider belonging to this very GameObject is
                // never treated as a victim.
                if (this.gameObject.GetInstanceID() != npcs[i].gameObject.GetInstanceID())
                {
                    NpcBase npcBase = NpcController.GetNpcFromObject(npcs[i].gameObject);

                    if (npcBase != null)
                    {
                        if (npcBase.StatusData.IsDead == false)
                        {
                            if (npcBase.StatusData.IsKillable)
                            {
                                // The three status flags mark the death as an accident before
                                // KillNpc and the blood trace run.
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
            // Relative move of -1000 on x over a fixed 5 seconds with linear easing; for example,
            // x 300 ends at x -700.
            HOTween.To(transform, 5f, new TweenParms().Prop("localPosition", new Vector3(-1000, 0, 0), true)
                .Ease(EaseType.Linear)
                .OnComplete(ResetPosition));
        }

        private void ResetPosition()
        {
            Clip.transform.position = defaultPosition;
        }
    }
}
