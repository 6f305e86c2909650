/*
 * Acts as a one-shot trap: Use plays the active animation, deals kill-and-hide damage at an
 * animation event, then switches to the used state, locks blocked nodes and asks for a pathfinding
 * rescan.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.SceneObjects
{
    public class UObjLogsAi : UObjectBase
    {
        private const int WEAPON_RADIUS = 32;

        private tk2dSpriteAnimator _logsActiveComp;
        private tk2dSpriteAnimator _logsUsedComp;
        
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _logsActiveComp = GameObjectManager.GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            _logsUsedComp = GameObjectManager.GOManager.GetChildByName(gameObject, "Used").GetComponent<tk2dSpriteAnimator>();
            _weapon = new Weapons.Weapon(Weapons.Weapon.WeaponTypeE.KillAndHideBody);
            // The weapon reach is fixed at 32 units.
            _weapon.Radius = WEAPON_RADIUS;
            SearchMask = 6656;
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            SetScoreOnKill(23, string.Empty);
            StatusBarText = Lang.Transl("Push");
        }


        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            // The active view is shown before the victim check, so it stays visible when no victim
            // is available.
            Active.SetActive(true);
            Normal.SetActive(false);
            bool victimIsAvailable = IsAvailableVictim();
            if (!victimIsAvailable)
            {
                return;
            }
            // Damage is applied at the animation event rather than when the animation starts.
            _logsActiveComp.AnimationEventTriggered = (anim, clip, frameNo) =>
                {
                    InflictDamage();
                };
            _logsActiveComp.AnimationCompleted = (anim, clip) =>
                {
                    // When nothing was hit, the used sprite shows the "Dropped" clip.
                    if (_weapon.LastVictim == null)
                    {
                        _logsUsedComp.DefaultClipId = _logsUsedComp.GetClipIdByName("Dropped");
                    }
                    
                    Used.SetActive(true);
                    // Nodes are locked before the rescan request, so the new path graph includes
                    // them.
                    LockBlockedNodes();
                    _logsActiveComp.Stop();
                    Active.SetActive(false);
                    TargetController.NeedRescanAstar();
                
                };
        }

        private void InflictDamage()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            // With no victim hit, the player says a line that is removed after a timer.
            if (_weapon.LastVictim == null)
            {
                NpcController.GetPlayer().GetDialogController().
                    ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }

    }
}
