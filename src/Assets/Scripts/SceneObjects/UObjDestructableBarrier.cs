/*
 * A barrier that starts inert and, once used, checks on a timer whether enough living zombies
 * stand near its DestructionAnchor child; when they do, it drops its blocking collider and swaps
 * to its Used look. Init schedules Use itself. Use turns the collider on and starts the check. A
 * successful check deletes the object's timers.
 */
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;
using GOManager = Assets.Scripts.Core.GameObjectManager.GOManager;

namespace Assets.Scripts.SceneObjects
{
    public class UObjDestructableBarrier : UObjectBase
    {
        private GameObject collider;
        private GameObject destructionAnchor;
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.TankFire, Vector2.zero);
            SearchMask = 0x1A00;
            StatusBarText = Lang.Transl("Start The Engine");
            SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString());
            // The collider is looked up under Normal while the anchor is looked up under Clip, so
            // the two children sit in different branches of the object.
            collider = GOManager.GetChildByName(Normal, "Collider");
            destructionAnchor = GOManager.GetChildByName(Clip, "DestructionAnchor");
            AddTimer(100, Use , true);
        }

        public override void Use()
        {
            base.Use();
            AddTimer(100, CheckForDestruction, false);
            collider.SetActive(true);
        }

        void OnDestroy()
        {
            Destruct();
        }

        void HitAndRunTimer()
        {
        }

        //Check if has enough Zombies near for destruction
        public void CheckForDestruction()
        {
            var count = 0;
            // Searches a radius of 50 around the anchor, filtered by layer mask 512; the barrier's
            // own object is skipped below.
            var cols = Physics.OverlapSphere(destructionAnchor.transform.position, 50f, 512);
            for (int i = 0; i < cols.Length; i++)
            {
                if (gameObject.GetInstanceID() != cols[i].gameObject.GetInstanceID())
                {
                    var npc = NpcController.GetNpcFromObject(cols[i].gameObject);
                    if (npc != null && npc.GetNpcCompsData().Clip.name.Contains("Zombie") && !npc.StatusData.IsDead)
                    {
                        count++;
                    }
                }
            }
            // Example: two living zombies plus one dead one give a count of 2, so the barrier
            // stays; a third living zombie raises it to 3 and the barrier opens. The count is per
            // collider returned, not per distinct NPC.
            if (count >= 3)
            {
                collider.SetActive(false);
                Used.SetActive(true);
                Normal.SetActive(false);
                DeleteTimers();
            }
           
        }
    }
}
