/*
 * Runs a roof-edge trap that kills a victim found between the player and the trap and hides the
 * body a moment later. Use turns off the highlight, adds the player to the weapon mask and calls
 * InflictDamage right away. It then schedules Reload after RELOAD_TIME. InflictDamage shows Used
 * and asks CheckVictimBetweenPlayerAndTrapAndInflictDamage for a hit. Without a hit it resets at
 * once; with one, LaunchAnimation hides the victim's body after 20.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;
using Holoville.HOTween;
using Assets.Scripts.Controllers;

namespace Assets.Scripts.SceneObjects
{
    public class UObjRoofBreachAi : UObjectBase
    {
        public const int RELOAD_TIME = 200;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody);
            _weapon.Radius = 25;
            SearchMask = 512 + 2048 + 4096; //512 - npcLayer
            StatusBarText = Lang.Transl("throw person from the roof");
            SetScoreOnKill(23, Lang.Transl("person is falling"));
            SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString()); //animation
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            InflictDamage();
            // Added after InflictDamage returns, so Reload still runs after RELOAD_TIME when no
            // victim was found, restoring Normal and resetting again.
            AddTimer(RELOAD_TIME, Reload, true);
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            Normal.SetActive(false);
            // The damage is applied inside this check, which returns whether a victim was hit.
            bool victim = CheckVictimBetweenPlayerAndTrapAndInflictDamage();
            Debug.Log("victim=" + victim); 
            if (victim == false)
            {
                Reset();
                return;
            }
            // The body is hidden 20 later rather than in this call.
            AddTimer(20, LaunchAnimation, true);
        }

        private void Reload()
        {
            Normal.SetActive(true);
            Used.SetActive(false);
            Reset();
        }

        private void OnDestroy()
        {
            Destruct();
        }

        private void LaunchAnimation()
        {
            // Hides nothing when the weapon recorded no victim.
            if (_weapon.LastVictim != null)
            {
                _weapon.LastVictim.BaseAiComp.HideBody();
            }
        }
    }
}
