/*
 * Electrified water slick built for the WaterSlickWithElectricity behaviour. After its first timer
 * it strikes through PlayDamageInPosition with its own weapon, flashes and schedules RemoveTrap.
 * RemoveTrap hides the flash, drops all timers and plays the Hide clip.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;


namespace Assets.Scripts.Weapons
{
    public class ElectrisityFloorPool : WeaponInstBase
    {
        tk2dSpriteAnimator electricity;
        tk2dSpriteAnimator flashAnim;

        float locaX;
        float locaY;
        bool isAudio;

        public ElectrisityFloorPool()
        {
        }

        public override void Create(WeaponInstDescriptior inst)
        {
            base.Create(inst);

            // Comes after base.Create has replaced WeaponDamage, so the player id lands in the new
            // weapon's mask.
            WeaponDamage.MaskId.Add(NpcController.GetPlayerId());
            electricity = Clip.GetComponent<tk2dSpriteAnimator>();
            flashAnim = GOManager.GetChildByName(electricity.gameObject, "Flash").GetComponent<tk2dSpriteAnimator>();
            electricity.gameObject.SetActive(true);
            GOManager.SetParent(Clip, electricity.gameObject, true);
            GOManager.SetZ(electricity.gameObject, -0.001f, true);

            AddTimer(15, LaunchDamage, false);
        }

        void LaunchDamage()
        {
            // VictimsCount accumulates on this one weapon, so once three victims are reached the
            // trap is removed instead of striking.
            if (WeaponDamage.VictimsCount < 3)
            {
                DamageController.PlayDamageInPosition(Clip.transform.position, WeaponDamage, null);
            }
            else
            {
                RemoveTrap();
            }
            flashAnim.gameObject.SetActive(true);
            flashAnim.Play();

            AddTimer(300, RemoveTrap, true);
            LaunchAudio();
        }

        public override void CollisionImpulse(Collision collision) { }

        void LaunchAudio()
        {
            if (isAudio) return;
            isAudio = true;
            var player = NpcController.GetPlayer();
        }

        private void RemoveTrap()
        {
            flashAnim.gameObject.SetActive(false);
            flashAnim.Stop();
            DeleteTimers();
            electricity.Play("Hide");
        }
    }
}
