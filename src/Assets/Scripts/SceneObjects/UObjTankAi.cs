/*
 * Runs a scripted tank that drives in, either from its own timer or when used, and then shoots
 * living zombies within its weapon's reach. Init finds the head, muzzle-fire and emitter children
 * and schedules Use. Use starts the drive-in tween and two timers: one counts zombies around the
 * destruction anchor, the other looks for a target. No shot is taken while the head plays its
 * OnWatch clip. checkNoFire counts checks without a shot, and after more than ten the head goes
 * back to watch. Three or more living zombies near the anchor wreck the tank and remove its
 * timers.
 */
using Assets.Scripts.Core.GameObjectManager;
using Holoville.HOTween;
using UnityEngine;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Random = System.Random;
using Assets.Scripts.Core.ParticlesSystem;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTankAi : UObjectBase
    {
        /// <summary>
        /// Queues the recoil steps of a shot, so the head is pushed back and returned only after a
        /// pause rather than within the same call.
        /// </summary>
        private readonly TaskExecutor taskManager = new TaskExecutor();

        // textures
        private tk2dSpriteAnimator headAnim;
        private tk2dSpriteAnimator fireAnim;
        private GameObject head;
        private GameObject destructionAnchor;
        /// <summary>
        /// Counts checks that found no target since the last reset. A shot does not clear it, so
        /// the eleventh miss sends the head to watch even if shots happened in between.
        /// </summary>
        private int checkNoFire = 0;

        private ZennerelEmitter _emmiterFire;

        public UObjTankAi()
        {

        }

        public override void Init(GameObject clip)
        {
            // overriding
            base.Init(clip);

            // The weapon is built once and reused for every target check and damage call.
            _weapon = new Weapon(Weapon.WeaponTypeE.TankFire, Vector2.zero);
            SearchMask = 6656;

            StatusBarText = Lang.Transl("Start The Engine");

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            head = GOManager.GetChildByName(Normal, "Head");
            headAnim = head.GetComponent<tk2dSpriteAnimator>();

            var tankFire = GOManager.GetChildByName(Normal, "TankFire");
            fireAnim = tankFire.GetComponent<tk2dSpriteAnimator>();

            destructionAnchor = GOManager.GetChildByName(Clip, "DestructionAnchor");
            _emmiterFire = GOManager.GetChildByName(Clip, "EmmiterFire").GetComponent<ZennerelEmitter>();

            // Schedules Use after a delay of 100, so the tank drives in even if the player never
            // uses it.
            AddTimer(100, Use, true);
        }

        public override void Use()
        {
            base.Use();

            // The drive-in tween starts first, and the checks below then run while the tank is
            // moving and after it arrives.
            DriveIn();
            AddTimer(30, CheckForDestruction, false);
            AddTimer(20, CheckVictimAndFire, false);
        }

        private void OnDestroy()
        {
            Destruct();
        }

        private void HitAndRunTimer()
        {
        }

        /// <summary>
        /// Picks one of two body outcomes with equal odds. A roll below 0.5 (for example 0.3)
        /// leaves a horizontal blood trace; anything else (for example 0.7) just hides the body.
        /// </summary>
        protected override void RoadKillListener(NpcBase npcObj)
        {
            if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
            {
                npcObj.ShowHorizontalRoadBloodTraceAndHideBody();
            }
            else
            {
                npcObj.BaseAiComp.HideBody();
            }
        }

        public void DriveIn()
        {
            // The true flag makes the tween relative, so the tank moves 350 units left of wherever
            // it stands, over 5 seconds. EaseOutBack overshoots slightly before settling, and
            // StayOnWatch runs at the end.
            HOTween.To(transform, 5, new TweenParms().Prop("localPosition", new Vector3(-350, 0, 0), true)
                .Ease(EaseType.EaseOutBack)
                .OnComplete(() => StayOnWatch()));
        }

        public void StayOnWatch()
        {
            // Guards both a missing animator and a missing OnWatch clip, so a head without that
            // clip simply keeps its current animation.
            if (headAnim != null)
            {
                if (headAnim.GetClipByName("OnWatch") != null)
                {
                    headAnim.Play("OnWatch");
                }
            }
        }

        public void CheckVictimAndFire()
        {
            // While the watch clip plays, the call returns early and does not add to checkNoFire.
            if (headAnim.IsPlaying("OnWatch")) return;

            bool bFire = false;

            var victum = DamageController.AvailableVictim(_weapon, GetRaycastPosition());
            // A target counts only if it exists, its clip name contains Zombie, and it is alive;
            // other NPCs are ignored.
            if (victum != null && victum.GetNpcCompsData().Clip.name.Contains("Zombie") && !victum.StatusData.IsDead)
            {
                DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

                if (fireAnim.GetClipByName("Fire") != null)
                {
                    fireAnim.Play("Fire");
                }

                // recoil
                var startPosition = head.transform.position;
                // The start position is captured once and both tasks use it. The head moves 5
                // units right on x and, after the pause, returns to exactly that point, so
                // repeated shots do not accumulate an offset.
                taskManager.AddInstantTask(new TaskAction(() => head.transform.position = new Vector3(startPosition.x + 5, startPosition.y, startPosition.z)));

                taskManager.Pause(5);
                taskManager.AddInstantTask(new TaskAction(() => head.transform.position = new Vector3(startPosition.x, startPosition.y, startPosition.z)));

                bFire = true;

                if (_emmiterFire != null)
                {
                    _emmiterFire.PlayEmitter();
                }
            }

            if (!bFire)
            {
                checkNoFire++;
            }

            // The count must exceed ten, so the eleventh miss triggers the watch clip and restarts
            // the count at zero.
            if (checkNoFire > 10)
            {
                StayOnWatch();
                checkNoFire = 0;
            }
        }

        public void CheckForDestruction()
        {
            int count = 0;
            // Gathers colliders within 50 units of the anchor, filtered by the given layer mask.
            Collider[] hitColliders = Physics.OverlapSphere(destructionAnchor.transform.position, 50.0f, 512);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                // Skips colliders on the tank's own GameObject.
                if (gameObject.GetInstanceID() != hitColliders[i].gameObject.GetInstanceID())
                {
                    NpcBase desc = NpcController.GetNpcFromObject(hitColliders[i].gameObject);
                    if (desc != null)
                    {
                        if (desc.GetNpcCompsData().Clip.name.Contains("Zombie"))
                        {
                            if (desc != null && !desc.StatusData.IsDead)
                            {
                                count++;
                            }
                        }
                    }
                }
            }

            // Three living zombies are enough to wreck the tank; two are not.
            if (count >= 3)
            {
                DestroyTank();
            }
        }

        public void DestroyTank()
        {
            if (headAnim != null)
            {
                headAnim.Stop();
            }

            if (fireAnim != null)
            {
                fireAnim.Stop();
            }
            // Swaps the visible state to the wrecked Used child. DeleteTimers then stops both
            // periodic checks, so the wreck neither fires nor counts again.
            Normal.SetActive(false);
            Used.SetActive(true);

            DeleteTimers();
        }
    }
}
