/*
 * Runs a trap that throws a victim into a swamp. Use masks the player's id on a weapon that kills
 * and hides a carried body, then calls InflictDamage. If no victim lies between the player and the
 * trap, the object resets. Otherwise it schedules LaunchAnimation, which hides the victim's body,
 * plays the normal animation and resets when the clip completes.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.SceneObjects
{
    public class UObjSwampManAi : UObjectBase
    {
        private tk2dSpriteAnimator animNormal;

        public UObjSwampManAi()
        {
        }

        public override void Init(UnityEngine.GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody);
            _weapon.Radius = 100;
            SearchMask = 1 << 9 | 1 << 11 | 1 << 12;
            StatusBarText = Lang.Transl("throw person on swamp");
            SetScoreOnKill(23, Lang.Transl("person is sliced"));
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            animNormal = Normal.GetComponent<tk2dSpriteAnimator>();
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            InflictDamage();
        }

        public void InflictDamage()
        {
            bool  flag = CheckVictimBetweenPlayerAndTrapAndInflictDamage();
            if (!flag)
            {
                Reset();
                return;
            }
            
            DeleteTimers();
            AddTimer(20, LaunchAnimation, true);
            if (_weapon.LastVictim == null)
            {
                Reset();
                NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"),50);
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }

        private void LaunchAnimation()
        {
            if (_weapon.LastVictim != null)
            {
                _weapon.LastVictim.BaseAiComp.HideBody();
            }
            if (!animNormal.Playing)
                animNormal.Play();
            // The handler is assigned rather than added, so repeated launches never stack more
            // than one Reset callback.
            animNormal.AnimationCompleted = (a, b) => { Reset(); };
        }
    }
}
