/*
 * Runs a cage trap that kills a victim near the raycast position with a KillAndHideBody weapon and
 * then plays a kill sequence. Use adds the player's id to the weapon's mask, checks
 * IsAvailableVictim and applies the damage. It then branches on whether the weapon recorded a
 * victim. With a victim, Activation swaps Normal for the Active animation and launches
 * RunAwayFromCrimeBeh on the NPC list. Without one, Reload shows dialog text and resets. When the
 * Active animation completes, the plain cage is replaced by the bloodied one, "Sleeping" plays,
 * and after DELAY Reactivate resumes "Walk" and resets.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Holoville.HOTween;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPandaAi : UObjectBase
    {
        private bool waitForVictim;
        private GameObject _cage;
        private GameObject _cageWithBlood;
        private int WEAPON_RADIUS = 25;
        private int TIME_ANIM = 200;
        private int DELAY = 1000;

        private tk2dSpriteAnimator _activeAnimation; //used

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody);
            _weapon.Radius = WEAPON_RADIUS;
            StatusBarText = Lang.Transl("throw person");
            // Both animators are fetched by child name, so the prefab needs "Active" and "Normal"
            // children with tk2dSpriteAnimator components.
            _activeAnimation = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            buv = GOManager.GetChildByName(gameObject, "Normal").GetComponent<tk2dSpriteAnimator>();
            _cage = GOManager.GetChildByName(gameObject, "Cage");
            _cageWithBlood = GOManager.GetChildByName(gameObject, "CageWithBlood");
            SetScoreOnKill(23, Lang.Transl("killing panda"));
            Normal.SetActive(true);
            SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString()); //animation
            buv.Play("Walk");
        }

        public override void Use()
        {
            base.Use();
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            if (!IsAvailableVictim()) return;
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            // The branch reads LastVictim as left by the PlayDamageInPosition call just above.
            if (_weapon.LastVictim != null)
            {
                Activation();
            }
            else {
                Reload();
            }
        }

        private void Reload()
        {
            NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
            Reset();
        }

        public void Activation()
        {
            Active.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _activeAnimation.Play();
            LaunchNewBeheviourToNpcList(BehaviourController.TreeBehE.RunAwayFromCrimeBeh, 40);
            // Assigned with = rather than +=, so each Activation replaces the previous completion
            // handler instead of stacking another one.
            _activeAnimation.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
            {
                Normal.SetActive(true);
                _activeAnimation.StopAndResetFrame();
                Active.SetActive(false);
                _cage.SetActive(false);
                _cageWithBlood.SetActive(true);
                // Reactivate fires only after DELAY; until then the walking sprite shows
                // "Sleeping".
                AddTimer(DELAY, Reactivate, true);
                buv.Play("Sleeping");
            };
        }

        private void Reactivate()
        {
            buv.Play("Walk");
            Reset();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
