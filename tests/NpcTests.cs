using System;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class NpcTests : EngineTest
    {
        readonly ITestOutputHelper _out;
        public NpcTests(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Probe()
        {
            StartScene("test2");
            NpcBase visitor = NpcController.CreateNpc(new Vector2(100f, 50f), (GameObject)Resources.Load("Visitor"), NpcAiController.NpcAiTypeE.Normal, null, null);
            UObjectBase trap = UObjectsController.CreateUObj(new Vector3(100f, 50f, 0f), "Trap", UObjectBase.ObjectAiTypeE.Trap, ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null);
            trap.Clip.layer = 8;
            trap.Clip.GetComponent<BoxCollider>().size = new Vector3(8f, 8f, 400f);
            trap.Use();
            _out.WriteLine("rc " + trap.GetRaycastPosition() + " hits " + Physics.OverlapSphere(trap.GetRaycastPosition(), 12f, 6656).Length + " npc layer " + visitor.GetNpcCompsData().Clip.layer + " coll " + visitor.GetNpcCompsData().BoxColliders.enabled + " " + visitor.GetNpcCompsData().BoxColliders.bounds);
            EngineLoop.RunFrames(5);
            _out.WriteLine("rc " + trap.GetRaycastPosition() + " hits " + Physics.OverlapSphere(trap.GetRaycastPosition(), 12f, 6656).Length + " npc layer " + visitor.GetNpcCompsData().Clip.layer + " coll " + visitor.GetNpcCompsData().BoxColliders.enabled + " " + visitor.GetNpcCompsData().BoxColliders.bounds);
            var w = (Assets.Scripts.Weapons.Weapon)typeof(UObjectBase).GetField("_weapon", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(trap);
            ((UObjTrapAi)trap).Activation();
            _out.WriteLine("dt " + w.DamageType + " canKill " + NpcStatusDataController.CompareToStatus(visitor, NpcStatusDataController.StatusE.CanBeKilled) + " immune " + visitor.StatusData.WeaponImmuneList.Contains(w.WeaponType) + " killable " + visitor.StatusData.IsKillable + " hib " + visitor.StatusData.IsHibernated);
            _out.WriteLine("victim " + w.LastVictim + " dead " + visitor.StatusData.IsDead);
            var clip = visitor.GetNpcCompsData().Clip;
            for (int i = 0; i < 30; i++)
            {
                EngineLoop.RunFrames(10);
                _out.WriteLine(i + " " + (clip == null ? "null" : clip.transform.position.ToString()) + " dead " + visitor.StatusData.IsDead + " trap " + trap.Clip?.transform.position + " used " + trap.IsUsed + " victim " + trap.GetType());
            }
        }
    }
}
