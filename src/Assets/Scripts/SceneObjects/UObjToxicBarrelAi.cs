using Assets.Scripts.Controllers.Npc;
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.SceneObjects
{
    public class UObjToxicBarrelAi : UObjectBase
    {
        private tk2dSpriteAnimator InProgressAnimation;
        private GameObject particlesEmitter;

        public UObjToxicBarrelAi()
        {

        }

        public override void Init(GameObject clip)
        {
            // overriding
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody, Vector2.zero);
            _weapon.Radius = 20;

            // Starts the periodic search for the player in range as soon as the barrel is set up.
            AddTimer(RefreshRateSearch, SearchPlayerInRange);

            SearchMask = 6656;
            SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString());

            InProgressAnimation = GOManager.GetChildByName(Clip, "InProgress").GetComponent<tk2dSpriteAnimator>();
            particlesEmitter = GOManager.GetChildByName(Clip, "ParticlesEmitter");

            // InProgress stays hidden until a burn starts.
            InProgressAnimation.gameObject.SetActive(false);

            SetScoreOnKill(23, Lang.Transl("barrel explosion"));
            Normal.SetActive(true);

            StatusBarText = Lang.Transl("push man into the fire");

            // The particles emitter is turned on at setup and left on.
            particlesEmitter.SetActive(true);
        }

        public override void Use()
        {
            base.Use();
            Explosion();
        }

        public void Explosion()
        {
            _weapon.MaskId.Add(NpcController.GetPlayerId());

            // A false result means no damage was done, so the barrel is reactivated and the rest
            // of the method is skipped.
            var executeDamage = CheckVictimBetweenPlayerAndTrapAndInflictDamage();
            if (!executeDamage)
            {
                Reactivate();
                return;
            }

            if (_weapon.LastVictim != null)
            {
                // Sends nearby NPCs into the run-away-from-crime behaviour before the burn
                // animation starts.
                LaunchNewBeheviourToNpcList(BehaviourController.TreeBehE.RunAwayFromCrimeBeh, 40, null, 0);
                AddTimer(20, LaunchAnimation, true);
            }
            else
            {
                // Damage ran but recorded no victim, so the player is told a victim is needed,
                // with the dialog removed after 50.
                NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }

        private void LaunchAnimation()
        {
            // Reads LastVictim when the timer fires, so it must still refer to the burned NPC at
            // that point.
            _weapon.LastVictim.BaseAiComp.HideBody();
            InProgressAnimation.gameObject.SetActive(true);
            InProgressAnimation.Play();
            InProgressAnimation.AnimationCompleted = (frameAnim, clip) =>
            {
                InProgressAnimation.gameObject.SetActive(false);
                // Reset runs only after the burn animation completes, which returns the barrel for
                // another use.
                Reset();
            };
        }
    }
}
