/*
 * Models one usable inventory item: its kind, its effect on the player, and its use and reload
 * state. Prototypes are built with the (tid, face) constructor and shaped through the Set methods,
 * each of which reruns checkState to derive the capability flags. A live item is built with the
 * NPC constructor, after which Create copies settings from the matching prototype in
 * ItemTemplateList and registers a fixed-frame timer update that Destruct removes. Use applies the
 * effect, weapon strike or spawn and then locks the item, keeping it locked when a reload time is
 * set.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Weapons;
using UnityEngine;
using Config = Assets.Scripts.Config.Config;
using FrameManager = Assets.Scripts.Core.FrameManager;

namespace Assets.Scripts.Item
{
    public class ItemTemplate
    {
        /// <summary>
        /// Item kind. no is the first member, so it is the value of an unset field.
        /// </summary>
        public enum ItemTidE
        {
            no,
            Wrench,
            Toolbox,
            Baton,
            Clothes,
            Oil,
            Hacksaw,
            Jerrycan,
            DrugsTrap,
            Sneakers,
            Pizza,
            BombWithRemoteControll,
            FrightenFire,
            SmokeGranade,
            StunningBomb,
            Sword,
            Poison,
            BearTrap,
            NinjaSmokeGranade,
            WoodmanSaw,
            CopPlayerHandCuffs,
            ReloadBombWithRemoteControll
        }

        /// <summary>
        /// Icon kind. Several item kinds share one face, such as ReloadBombWithRemoteControll using
        /// BombWithRemoteControll in ItemTemplateList.
        /// </summary>
        public enum ItemFaceE
        {
            Wrench,
            Toolbox,
            Baton,
            Clothes,
            Oil,
            Hacksaw,
            Jerrycan,
            DrugsTrap,
            Sneakers,
            Pizza,
            BombWithRemoteControll,
            FrightenFire,
            SmokeGranade,
            StunningBomb,
            Sword,
            Poison,
            BearTrap,
            NinjaSmokeGranade,
            CopPlayerHandCuffs
        }

        /// <summary>
        /// Owner NPC. Only the NPC constructor sets it, so prototypes leave it null, and the
        /// spawner branch of Use needs an item built that way.
        /// </summary>
        protected NpcBase Npc;

        protected string itemTitle;

        protected ItemTidE tid;

        protected ItemFaceE face;

        protected Weapon weapon;

        protected StatusEffectData npcEffectData;

        protected float npcEffectvalue;

        /// <summary>
        /// Maximum number of uses, compared with currentUse by CheckUseCount. Stays 1000 when no
        /// setter changes it.
        /// </summary>
        protected int limitUse = 1000;

        /// <summary>
        /// A positive value makes checkState set isContinuous.
        /// </summary>
        protected int duration = 0;

        /// <summary>
        /// A positive value makes checkState set isReload, which keeps the item locked after Use.
        /// </summary>
        protected int reloadTime = 0;

        /// <summary>
        /// Incremented once per successful Use.
        /// </summary>
        protected int currentUse = 0;

        /// <summary>
        /// Set only by Expired once the use limit is reached. A used item refuses Use and is hidden
        /// from the status bar.
        /// </summary>
        protected bool isUsed = false;

        protected bool isActive = false;

        protected bool isContinuous = false;

        /// <summary>
        /// Set at the start of every successful Use, and cleared again inside Use only when the
        /// item has no reload.
        /// </summary>
        protected bool isLocked = false;

        protected bool isReload = false;

        protected bool isWeapon = false;

        protected bool isNpcEffect = false;

        protected bool isSpawner = false;

        protected bool needVictimNearby = false;

        /// <summary>
        /// Timers that UpdateItemObject advances each fixed frame once Create has registered it.
        /// </summary>
        protected List<TimerCustom> timerList = new List<TimerCustom>();

        /// <summary>
        /// Gate for GetEffectData. Nothing in this class assigns it.
        /// </summary>
        protected bool permanentEffect;

        protected ItemTidE spawnedItem;

        protected string objPath;

        protected UObjectBase.ObjectAiTypeE aiType;

        /// <summary>
        /// Translated when the object is built, so it reflects the language active at that moment.
        /// </summary>
        protected string statusBarText = Lang.Transl("use").ToUpper();

        protected string statusBarTextAlt = Lang.Transl("activate").ToUpper();

        public ItemTemplate(NpcBase npc)
        {
            Npc = npc;
        }

        /// <summary>
        /// Prototype constructor used by ItemTemplateList. Npc stays null, so the effect data is
        /// created without an owner, and the flags stay false until a setter runs checkState.
        /// </summary>
        public ItemTemplate(ItemTidE tid, ItemFaceE face)
        {
            this.tid = tid;
            this.face = face;
            npcEffectData = CreateItemEffect();
            itemTitle = GetItemTitleFromTid();
        }

        /// <summary>
        /// Picks the effect from tid alone. For Sneakers it also overwrites reloadTime with 3000
        /// and limitUse with 1000, replacing any value set or copied before this call. It never
        /// returns null, so checkState sets isNpcEffect whenever it runs after this, even when the
        /// effect is No.
        /// </summary>
        private StatusEffectData CreateItemEffect()
        {
            StatusEffectData statusEffectData;
            if (tid == ItemTidE.Sneakers)
            {
                statusEffectData = new StatusEffectData(Npc, StatusEffectData.EffectTidE.SneakersSpeed);
                this.reloadTime = 3000;
                this.limitUse = 1000;
            }
            else if (tid == ItemTidE.Clothes)
            {
                statusEffectData = new StatusEffectData(Npc, StatusEffectData.EffectTidE.AvoidArrest);
            }
            else if (tid == ItemTidE.CopPlayerHandCuffs)
            {
                statusEffectData = new StatusEffectData(Npc, StatusEffectData.EffectTidE.CopPlayerHandCuffs);
            }
            else if (tid == ItemTidE.FrightenFire)
            {
                statusEffectData = new StatusEffectData(Npc, StatusEffectData.EffectTidE.WakeUpUndead);
            }
            else
            {
                statusEffectData = new StatusEffectData(Npc, StatusEffectData.EffectTidE.No);
            }
            return statusEffectData;
        }

        public void SetUsageLimit(int limitUse = 1)
        {
            this.limitUse = limitUse;
            checkState();
        }

        public void SetSpawnerItem(ItemTidE tid, string path, UObjectBase.ObjectAiTypeE ai, int reload = 10000)
        {
            spawnedItem = tid;
            objPath = path;
            aiType = ai;
            reloadTime = reload;

            checkState();
        }

        public void SetNpcModificationItem(StatusEffectData.EffectTidE npcStatusEffect = StatusEffectData.EffectTidE.No,
            int duration = 500,
            int reload = 1000,
            int limitUse = 1)
        {
            this.duration = duration;
            this.reloadTime = reload;
            this.limitUse = limitUse;

            // Runs after the timings are stored, so for Sneakers the reload and limit given here
            // end up replaced by 3000 and 1000.
            npcEffectData = CreateItemEffect();

            checkState();
        }

        public void SetWeaponItem(Weapon.WeaponTypeE weaponType = Weapon.WeaponTypeE.Knife, int reload = 1000,
            int limitUse = 1)
        {
            weapon = new Weapon(weaponType);
            this.reloadTime = reload;
            this.limitUse = limitUse;

            checkState();
        }

        public void SetReload(int reload = 1000)
        {
            reloadTime = reload;
            checkState();
        }

        public void SetNeedVictimNearby(bool value)
        {
            needVictimNearby = value;
        }

        public bool GetNeedVictimNearby()
        {
            return needVictimNearby;
        }

        /// <summary>
        /// Both texts go through Lang.Transl and are upper-cased. An empty alt text still goes
        /// through the translator.
        /// </summary>
        public void SetStatusBarText(string statusBarText, string statusBarTextAlt = "")
        {
            this.statusBarText = Lang.Transl(statusBarText).ToUpper();
            this.statusBarTextAlt = Lang.Transl(statusBarTextAlt).ToUpper();
        }

        public void UpdateLangStatusBarText()
        {
            statusBarText = Lang.Transl(statusBarText).ToUpper();
            statusBarTextAlt = Lang.Transl(statusBarTextAlt).ToUpper();
        }

        /// <summary>
        /// Copies the prototype's settings into this item. If no prototype exists for tid, the item
        /// is left unchanged and is not registered for updates. CreateItemEffect runs after
        /// reloadTime and limitUse are copied, so Sneakers end with 3000 and 1000 whatever the
        /// prototype holds.
        /// </summary>
        public void Create(ItemTidE tid)
        {
            var itemTemplate = ItemTemplateList.Instance.GetItemByTid(tid);
            if (itemTemplate == null)
                return;
            this.tid = tid;
            itemTitle = itemTemplate.GetItemTitle();
            this.face = itemTemplate.GetFace();
            limitUse = itemTemplate.GetLimitUse();
            reloadTime = itemTemplate.GetReloadTime();
            duration = itemTemplate.GetDuration();
            weapon = itemTemplate.GetWeapon();
            npcEffectData = CreateItemEffect();
            spawnedItem = itemTemplate.GetSpawnedItem();
            objPath = itemTemplate.getObjPath();
            aiType = itemTemplate.GetAiType();
            statusBarText = itemTemplate.GetStatusBarText();
            statusBarTextAlt = itemTemplate.GetStatusBarTextAlt();
            needVictimNearby = itemTemplate.GetNeedVictimNearby();

            checkState();
            // Registers the timer update each time this succeeds. Destruct must be called to
            // remove it.
            FrameManager.FrameCreator.AddFixed(UpdateItemObject);
        }

        /// <summary>
        /// Flags are only ever switched on here, never off, so a later setter that passes zero
        /// leaves an earlier true flag in place.
        /// </summary>
        private void checkState()
        {
            if (this.duration > 0)
                isContinuous = true;
            if (this.reloadTime > 0)
                isReload = true;
            if (this.weapon != null)
                isWeapon = true;
            if (objPath != null && objPath.Length > 0)
            {
                isSpawner = true;
            }
            if (npcEffectData != null)
                isNpcEffect = true;
        }

        public void SetItemMask(int mask)
        {
        }

        //--------------------
        //       GET
        //--------------------
        public ItemTemplate.ItemTidE GetItemTid()
        {
            return tid;
        }

        public ItemTemplate.ItemFaceE GetFace()
        {
            return this.face;
        }

        public Weapon GetWeapon()
        {
            return weapon;
        }

        public StatusEffectData GetEffectData()
        {
            if (!permanentEffect)
                return null;
            else
                return this.npcEffectData;
        }

        public int GetLimitUse()
        {
            return limitUse;
        }

        public int GetReloadTime()
        {
            return reloadTime;
        }

        public int GetDuration()
        {
            return duration;
        }

        public bool IsUsed()
        {
            return isUsed;
        }

        public bool IsActive()
        {
            return isActive;
        }

        public void Deactive()
        {
            isActive = false;
        }

        public bool IsLocked()
        {
            return isLocked;
        }

        /// <summary>
        /// Returns false when the item is already used, is still locked, or needs a victim and none
        /// is near; in that last case the player is also shown a dialog line. Otherwise it counts
        /// the use and locks the item, then runs each enabled branch in order: effect, weapon,
        /// spawn. Example: Sword has reload 0, so isReload is false and the lock is released before
        /// returning, while Baton has reload 1000 and stays locked.
        /// </summary>
        public bool Use()
        {
            bool isUse = false;
            if (!isUsed && !isLocked)
            {
                if (needVictimNearby && !IsVictimNearby())
                {
                    NpcController.GetPlayer().GetDialogController()
                        .ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"));
                    return false;
                }
                isUse = true;

                currentUse++;


                isLocked = true;
                isActive = true;

                // The effect is applied to the player rather than to Npc, and only for kinds whose
                // tid maps to an effect other than No.
                if (npcEffectData._effectTid != StatusEffectData.EffectTidE.No)
                {
                    StatusEffectController.AddUnique(NpcController.GetPlayer(), npcEffectData);
                }

                if (isWeapon)
                {
                    // Strikes at the player's ray-cast position with the player as the source. The
                    // strike happens at once, so the item is made inactive again straight away.
                    DamageController.PlayDamageInPosition(NpcController.GetPlayer().GetReyCastPosition(), weapon,
                        NpcController.GetPlayer());
                    isActive = false;
                }

                if (isSpawner)
                {
                    // Spawns at the owner NPC's clip position, so Npc must be set. objPath is
                    // passed both as the prefab path and as the last argument.
                    UObjectsController.CreateUObj(
                        Npc.GetNpcCompsData().Clip.transform.position,
                        objPath,
                        aiType,
                        ItemTidE.no,
                        spawnedItem,
                        false,
                        0f,
                        null,
                        objPath);
                }

                // Without a reload time the item is usable again right away; otherwise it remains
                // locked after this call.
                if (!isReload)
                {
                    isLocked = false;
                }
            }

            return isUse;
        }

        public void AddTimer(int cnt, System.Action onComplete, bool nullAfterComplete = true)
        {
            var timer = new TimerCustom();
            timer.InitTimer(cnt, onComplete, nullAfterComplete);
            timerList.Add(timer);
        }

        public void DeleteTimers()
        {
            timerList.Clear();
        }

        public virtual void Destruct()
        {
            FrameManager.FrameCreator.RemoveFixed(UpdateItemObject);
            DeleteTimers();
        }

        /// <summary>
        /// Ticks every timer in list order. Runs only while registered by Create.
        /// </summary>
        private void UpdateItemObject()
        {
            for (int i = 0; i < timerList.Count; i++)
                timerList[i].ProcessTimer();
        }

        /// <summary>
        /// Ends the active phase and marks the item spent once the use count reaches the limit. For
        /// example, with limit 5, the fifth use gives currentUse 5, CheckUseCount returns false and
        /// isUsed becomes true.
        /// </summary>
        private void Expired()
        {
            this.isActive = false;
            if (!CheckUseCount())
            {
                isUsed = true;
            }
        }

        /// <summary>
        /// True while uses remain.
        /// </summary>
        public bool CheckUseCount()
        {
            return (currentUse < limitUse);
        }

        //-----------------------
        //      stateFlags
        //-----------------------
        public bool IsWeapon()
        {
            return isWeapon;
        }

        public bool IsNpcEffect()
        {
            return this.isNpcEffect;
        }

        public ItemTemplate.ItemTidE GetSpawnedItem()
        {
            return this.spawnedItem;
        }

        public string getObjPath()
        {
            return this.objPath;
        }

        public string GetStatusBarText()
        {
            return this.statusBarText;
        }

        public string GetStatusBarTextAlt()
        {
            return statusBarTextAlt;
        }

        public UObjectBase.ObjectAiTypeE GetAiType()
        {
            return aiType;
        }

        /// <summary>
        /// Shown only while the item is usable and has at least one capability. Because checkState
        /// sets isNpcEffect once effect data exists, the capability part holds for every item built
        /// through Create.
        /// </summary>
        public bool ShowInStatusBar()
        {
            return !isUsed && !isLocked && (isWeapon || isSpawner || isNpcEffect);
        }

        /// <summary>
        /// itemTitle holds an untranslated key. Translation happens on each call, so a change of
        /// language is picked up.
        /// </summary>
        public string GetItemTitle()
        {
            return Lang.Transl(itemTitle);
        }

        /// <summary>
        /// Kinds not listed, such as Hacksaw or Toolbox, get the title n/a. Both smoke grenades
        /// share one title, and so do both bomb kinds.
        /// </summary>
        private string GetItemTitleFromTid()
        {
            string tempItemTitle = string.Empty;
            switch (this.tid)
            {
                case ItemTidE.Sneakers:
                    tempItemTitle = "running sneakers";
                    break;
                case ItemTidE.SmokeGranade:
                    tempItemTitle = "smoke grenade";
                    break;
                case ItemTidE.NinjaSmokeGranade:
                    tempItemTitle = "smoke grenade";
                    break;
                case ItemTidE.StunningBomb:
                    tempItemTitle = "stun bomb";
                    break;
                case ItemTidE.Baton:
                    tempItemTitle = "stunning baton";
                    break;
                case ItemTidE.Clothes:
                    tempItemTitle = "spare clothes";
                    break;
                case ItemTidE.BombWithRemoteControll:
                    tempItemTitle = "bomb";
                    break;
                case ItemTidE.ReloadBombWithRemoteControll:
                    tempItemTitle = "bomb";
                    break;
                case ItemTidE.Sword:
                    tempItemTitle = "sword";
                    break;
                case ItemTidE.Pizza:
                    tempItemTitle = "Pizza";
                    break;
                case ItemTidE.Poison:
                    tempItemTitle = "Poison";
                    break;
                case ItemTidE.BearTrap:
                    tempItemTitle = "Bear Trap";
                    break;
                case ItemTidE.WoodmanSaw:
                    tempItemTitle = "Woodmans Saw";
                    break;
                default:
                    tempItemTitle = "n/a";
                    break;
            }

            return tempItemTitle;
        }

        /// <summary>
        /// Collects NPC colliders within radius 10 of the player's ray-cast point on the given
        /// layer mask. Returns true for the first one that RaycastPingOneObject reports as
        /// reachable from the player under the second mask, and false if none is.
        /// </summary>
        public bool IsVictimNearby()
        {
            var colliders = Physics.OverlapSphere(NpcController.GetPlayer().GetReyCastPosition(), 10, 0x200);
            foreach (var collider in colliders)
            {
                NpcBase collidedNpc = NpcController.GetNpcFromObject(collider.gameObject);
                if (Assets.Scripts.Core.RayCaster.RaycastHelper.RaycastPingOneObject(
                    NpcController.GetPlayer().GetReyCastPosition(),
                    collidedNpc.GetReyCastPosition(),
                    collidedNpc.GetNpcCompsData().Clip.transform,
                    2560))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
