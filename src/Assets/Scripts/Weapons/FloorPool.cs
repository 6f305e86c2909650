/*
 * Spill object such as an oil slick: its first timer applies its weapon once at its own position,
 * then a later timer hides it, playing a Hide clip first when the prefab has one.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Weapons
{
    /// <summary>
    /// Разливы масла и прочих хуетенек имеют этот класс, для того чтобы 
    /// иметь частую функцию обновления объекта
    /// </summary>
    public class FloorPool : WeaponInstBase
    {
        public FloorPool()
        {

        }

        public override void Create(WeaponInstDescriptior inst)
        {
	        base.Create(inst);

	        // Rebuilds the weapon from the descriptor's type with a zero offset, replacing the one
	        // base.Create made.
	        WeaponDamage = new Weapon(instData.DamageType,Vector2.zero);
            AddTimer(15, LaunchDamage, false);
        }

        void LaunchDamage()
        {
            DamageController.PlayDamageInPosition(Clip.transform.position, WeaponDamage, null);
            AddTimer(500, RemoveTrap, true);
        }

        public override void CollisionImpulse(Collision collision)
        {
            Debug.Log(1);   
        }


        private void RemoveTrap()
        {
            DeleteTimers();
            tk2dSpriteAnimator anim = Clip.gameObject.GetComponent<tk2dSpriteAnimator>();
            // Without an animator or a Hide clip the object is deactivated at once; otherwise it
            // is deactivated when that clip completes.
            if (anim != null && anim.GetClipByName("Hide") != null)
            {
                anim.Play("Hide");
                anim.AnimationCompleted = (animator, animClip) =>
                {
                    Clip.SetActive(false);
                };
            }
            else
            {
                Clip.SetActive(false);
            }
        }
    }
}
