/*
 * Holds one prototype item for each configured item kind and hands them out by kind. The shared
 * Instance starts empty, so Create must run before GetItemByTid returns anything, and running
 * Create again replaces all prototypes. Each prototype is built with the (tid, face) constructor
 * and then shaped by setters whose order matters, because later calls overwrite earlier values and
 * each reruns checkState. ItemTemplate.Create looks prototypes up here to set up live items.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.Item
{
    public class ItemTemplateList
    {
        public static ItemTemplateList Instance
        {
            get { return _instance; }
        }
        /// <summary>
        /// Created when the class is first used. The constructor does no setup.
        /// </summary>
        private static readonly ItemTemplateList _instance = new ItemTemplateList();

        private List<ItemTemplate> itemList = new List<ItemTemplate>();

        public ItemTemplateList()
        {

        }

        public void Create()
        {
            // Clearing first stops a repeated Create from adding duplicates, which would lie
            // shadowed behind the first match that GetItemByTid returns.
            itemList.Clear();

            // Hacksaw, Toolbox and DrugsTrap get no setters: reload 0 and limit 1000. checkState
            // never runs on them, so their prototype flags stay false.
            var tempItem = new ItemTemplate(ItemTemplate.ItemTidE.Hacksaw, ItemTemplate.ItemFaceE.Hacksaw);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.Toolbox, ItemTemplate.ItemFaceE.Toolbox);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.DrugsTrap, ItemTemplate.ItemFaceE.DrugsTrap);
            itemList.Add(tempItem);
            // Sneakers take reload 3000 and limit 1000 from CreateItemEffect in the constructor;
            // only the status bar text is set here.
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.Sneakers, ItemTemplate.ItemFaceE.Sneakers);
            tempItem.SetStatusBarText(Lang.Transl("speed up"), string.Empty);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.Baton, ItemTemplate.ItemFaceE.Baton);
            // Reload 1000 keeps the baton locked after each strike. It allows 1000 uses.
            tempItem.SetWeaponItem(Weapon.WeaponTypeE.StunBaton, 1000, 1000);
            tempItem.SetStatusBarText(Lang.Transl("baton strike"), string.Empty);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.Sword, ItemTemplate.ItemFaceE.Sword);
            // Reload 0 leaves isReload false, so Use unlocks the sword at once.
            tempItem.SetWeaponItem(Weapon.WeaponTypeE.Sword, 0, 1000);
            tempItem.SetStatusBarText(Lang.Transl("sword strike"), string.Empty);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.Pizza, ItemTemplate.ItemFaceE.Pizza);
            tempItem.SetSpawnerItem(ItemTemplate.ItemTidE.Pizza, "PizzaTrap", UObjectBase.ObjectAiTypeE.Summoner, 10000);
            tempItem.SetStatusBarText(Lang.Transl("put down pizza"), string.Empty);
            tempItem.SetUsageLimit(1);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.BombWithRemoteControll, ItemTemplate.ItemFaceE.BombWithRemoteControll);
            tempItem.SetSpawnerItem(ItemTemplate.ItemTidE.BombWithRemoteControll, "BombWithRemoteControllTrap", UObjectBase.ObjectAiTypeE.BombWithRemoteControll, 10000);
            tempItem.SetStatusBarText(Lang.Transl("Set up a bomb"), string.Empty);            
            tempItem.SetUsageLimit(1);
            itemList.Add(tempItem);
            // SetSpawnerItem sets reload 10000, then SetReload(300) overwrites it. This kind
            // spawns the same bomb object as the one above but allows 5 uses.
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.ReloadBombWithRemoteControll, ItemTemplate.ItemFaceE.BombWithRemoteControll);
            tempItem.SetSpawnerItem(ItemTemplate.ItemTidE.BombWithRemoteControll, "BombWithRemoteControllTrap", UObjectBase.ObjectAiTypeE.BombWithRemoteControll, 10000);
            tempItem.SetReload(300);
            tempItem.SetStatusBarText(Lang.Transl("Set up a bomb"), string.Empty);
            tempItem.SetUsageLimit(5);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.Poison, ItemTemplate.ItemFaceE.Poison);
            tempItem.SetSpawnerItem(ItemTemplate.ItemTidE.Poison, "InvisibleItemSpawner", UObjectBase.ObjectAiTypeE.PoisonInjection, 10000);
            tempItem.SetReload(1000);
            // Use refuses this item unless IsVictimNearby finds a target.
            tempItem.SetNeedVictimNearby(true);
            tempItem.SetUsageLimit(5);
            tempItem.SetStatusBarText(Lang.Transl("poison booze"), string.Empty);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.Clothes, ItemTemplate.ItemFaceE.Clothes);
            // No other setter. Its AvoidArrest effect comes from CreateItemEffect, and this call
            // runs checkState so that isNpcEffect is set.
            tempItem.SetUsageLimit(1);
            itemList.Add(tempItem);
            // The handcuff effect comes from tid. The item needs a nearby victim and has reload
            // 600 and 1000 uses; FrightenFire below follows the same pattern.
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.CopPlayerHandCuffs,
                ItemTemplate.ItemFaceE.CopPlayerHandCuffs);
            tempItem.SetNeedVictimNearby(true);
            tempItem.SetUsageLimit(1000);
            tempItem.SetReload(600);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.FrightenFire, ItemTemplate.ItemFaceE.FrightenFire);
            tempItem.SetNeedVictimNearby(true);
            tempItem.SetUsageLimit(1000);
            tempItem.SetReload(600);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.SmokeGranade, ItemTemplate.ItemFaceE.SmokeGranade);
            tempItem.SetSpawnerItem(ItemTemplate.ItemTidE.SmokeGranade, "SmokeTrap", UObjectBase.ObjectAiTypeE.SmokeGranade, 10000);
            tempItem.SetStatusBarText(Lang.Transl("throw smoke granade"), string.Empty);
            tempItem.SetUsageLimit(2);
            tempItem.SetReload(3600);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.NinjaSmokeGranade, ItemTemplate.ItemFaceE.NinjaSmokeGranade);
            // Used as a thrown weapon rather than spawned as an object, unlike the plain smoke
            // grenade above.
            tempItem.SetWeaponItem(Weapon.WeaponTypeE.ThrowGrenadeSmokeNinja, 400, 1000);
            tempItem.SetStatusBarText(Lang.Transl("throw smoke granade"), string.Empty);
            itemList.Add(tempItem);
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.StunningBomb, ItemTemplate.ItemFaceE.StunningBomb);
            tempItem.SetSpawnerItem(ItemTemplate.ItemTidE.StunningBomb, "StunningBomb", UObjectBase.ObjectAiTypeE.StrunningBomb, 10000);
            tempItem.SetStatusBarText(Lang.Transl("Set up a bomb"), string.Empty);
            tempItem.SetUsageLimit(2);
            tempItem.SetReload(3600);
            itemList.Add(tempItem);
            // Reuses the Hacksaw face.
            tempItem = new ItemTemplate(ItemTemplate.ItemTidE.WoodmanSaw, ItemTemplate.ItemFaceE.Hacksaw);
            tempItem.SetSpawnerItem(ItemTemplate.ItemTidE.WoodmanSaw, "EmptyTrap", UObjectBase.ObjectAiTypeE.WoodmanSaw, 10000);
            tempItem.SetStatusBarText(Lang.Transl("Enable chainsaw"), string.Empty);
            tempItem.SetUsageLimit(10000);
            tempItem.SetReload(3000);
            itemList.Add(tempItem);
        }

        /// <summary>
        /// Linear search. Returns null for kinds without a prototype, such as Wrench or Oil, and in
        /// that case ItemTemplate.Create returns without changes.
        /// </summary>
        public ItemTemplate GetItemByTid(ItemTemplate.ItemTidE tid)
        {
            foreach (var tempItem in itemList)
            {
                if (tempItem.GetItemTid().Equals(tid))
                {
                    return tempItem;
                }
            }
            return null;
        }
    }
}
