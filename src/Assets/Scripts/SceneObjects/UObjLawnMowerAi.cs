/*
 * Turns the object into a mower that, once started, drives 1000 units to the left while the base
 * road-kill timer runs. Init sets the status text, finds the particle emitter and starts a timer
 * that searches for the player. Use shows the active sprite and particles, starts the road-kill
 * timer and begins the drive. The tween's OnComplete calls DeleteTimers, which ends the killing
 * when the drive stops.
 */
#region

using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;
using Random = UnityEngine.Random;

#endregion

namespace Assets.Scripts.SceneObjects
{
    public class UObjLawnMowerAi : UObjectBase
    {
        private GameObject particlesEmitter;

        public UObjLawnMowerAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SearchMask = 0x1a00;
            StatusBarText = Core.Localization.Lang.Transl("start engine");
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            particlesEmitter = GOManager.GetChildByName(Clip, "ParticlesEmitter");
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Active.SetActive(true);
            particlesEmitter.SetActive(true);
            HitAndRunTimer();
            DriveIn();
        }

        private void OnDestroy()
        {
            Destruct();
        }

        protected override void RoadKillListener(NpcBase npcObj)
        {
            // Random.Range(0f, 1f) is compared against 0.5, so about half the victims leave a
            // blood trace, and the rest have their body hidden by their AI.
            if (Random.Range(0f, 1f) < 0.5)
                npcObj.ShowHorizontalRoadBloodTraceAndHideBody();
            else
                npcObj.BaseAiComp.HideBody();
        }

        private void HitAndRunTimer()
        {
            AddTimer(2, RoadKill);
        }

        public void DriveIn()
        {
            // With the third Prop argument set to true, HOTween moves the object relative to where
            // it starts: 1000 units to the left over 6 seconds.
            HOTween.To(transform, 6, new TweenParms()
                .Prop("localPosition", new Vector3(-1000, 0, 0), true)
                .Ease(EaseType.EaseInOutCubic)
                .OnComplete(DeleteTimers));
        }
    }
}
