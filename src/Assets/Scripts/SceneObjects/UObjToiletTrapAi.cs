/*
 * A one-shot toilet trap. When used with a victim available, it switches to its Active animation,
 * and each animation event kills and hides NPCs within 25 units, with the player excluded. When
 * the clip ends, it shows Used, hides Active and Normal, and requests a pathfinding rescan.
 */
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.SceneObjects
{
    public class UObjToiletTrapAi : UObjectBase
    {
        /// <summary>
        /// Animator on the Active child; its event and completion callbacks drive the whole strike.
        /// </summary>
        private tk2dSpriteAnimator _toiletActiveComp;

        private const int WEAPON_RADIUS = 25;

        public UObjToiletTrapAi()
        {
        }

        public override void Init(UnityEngine.GameObject clip)
        {
            base.Init(clip);

            _toiletActiveComp = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody, UnityEngine.Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;

            SearchMask = 6656;
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            SetScoreOnKill(23, string.Empty);

            StatusBarText = Lang.Transl("use");
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);

            // With no victim the trap stays as it was, apart from the highlight, which has already
            // been turned off.
            var victimAvaliable = IsAvailableVictim();

            if (!victimAvaliable)
                return;

            Active.SetActive(true);
            Normal.SetActive(false);

            PlayUseActiveSound();

            // The handlers are assigned with =, not +=, so a repeat Use replaces them instead of
            // stacking extra hits.
            _toiletActiveComp.AnimationEventTriggered = (a, b, c) => InflictDamage();

            _toiletActiveComp.AnimationCompleted = (a, b) =>
            {
                Used.SetActive(true);
                _toiletActiveComp.Stop();
                Active.SetActive(false);
                Normal.SetActive(false);

                TargetController.NeedRescanAstar();
            };
        }

        private void InflictDamage()
        {
            // The player's id is added to the weapon mask before every hit, so the trap never
            // damages the player.
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
