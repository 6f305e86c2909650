using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SceneObjectTests : EngineTest
    {
        // The test2 level scene holds the object containers; UObjectsController.CreateUObj makes an
        // object of a prefab and attaches the component its AI type names.
        [Fact]
        public void ObjectIsCreatedByTypeWithItsComponent()
        {
            StartScene("test2", 30);
            UObjectBase table = UObjectsController.CreateUObj(new Vector2(10, 20), "Table", UObjectBase.ObjectAiTypeE.Table,
                ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null);
            Assert.IsType<UObjTable>(table);
            Assert.Same(table, table.Clip.GetComponent<UObjTable>());
            Assert.Equal(UObjectBase.ObjectAiTypeE.Table, table.aiType);
            Assert.Equal(new Vector2(10, 20), (Vector2)table.Clip.transform.position);

            UObjectBase trap = UObjectsController.CreateUObj(Vector2.zero, "Trap", UObjectBase.ObjectAiTypeE.Trap,
                ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null);
            Assert.IsType<UObjTrapAi>(trap);
        }

        // An object of the level on the objects' layer (8) with a deep collider, as in LevelTests.
        static UObjectBase CreateObject(string path, UObjectBase.ObjectAiTypeE type, Vector3 pos)
        {
            UObjectBase obj = UObjectsController.CreateUObj(pos, path, type, ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null);
            obj.Clip.layer = 8;
            obj.Clip.GetComponent<BoxCollider>().size = new Vector3(8f, 8f, 400f);
            return obj;
        }

        // The player arms the trap (Use); once armed it kills the visitor standing in its radius
        // and hides the body; a visitor out of its radius lives.
        [Fact]
        public void ArmedTrapKillsTheVisitorInItsRadius()
        {
            StartScene("test2");
            NpcBase victim = LevelTests.Spawn("Visitor", new Vector3(100f, 50f, 0f));
            NpcBase other = LevelTests.Spawn("Visitor", new Vector3(160f, 50f, 0f));
            UObjectBase trap = CreateObject("Trap", UObjectBase.ObjectAiTypeE.Trap, new Vector3(100f, 50f, 0f));
            trap.Use();
            EngineLoop.RunFrames(30);
            Assert.True(victim.StatusData.IsDead);
            Assert.True(victim.StatusData.IsCovered);
            Assert.False(other.StatusData.IsDead);
        }

        // A stunning bomb arms itself when it is placed; when its timer ends it stuns the visitor
        // beside it and plays its particles.
        [Fact]
        public void StunningBombStunsTheVisitorBesideItWhenItsTimerEnds()
        {
            StartScene("test2");
            NpcBase visitor = LevelTests.Spawn("Visitor", new Vector3(100f, 50f, 0f));
            CreateObject("Bomb", UObjectBase.ObjectAiTypeE.StrunningBomb, new Vector3(100f, 50f, 0f));
            EngineLoop.RunFrames(440);
            Assert.True(visitor.StatusData.IsStuned);
        }

        // A door opens while a visitor walking past is near it and shuts again once it has gone.
        [Fact]
        public void DoorOpensWhileAVisitorIsNear()
        {
            StartScene("test2");
            UObjectBase door = CreateObject("Door", UObjectBase.ObjectAiTypeE.DoorsNormal, new Vector3(100f, 10f, 0f));
            NpcBase visitor = LevelTests.Spawn("Visitor", Vector3.zero);
            EngineLoop.RunFrames(20);
            Assert.True(door.Clip.GetComponent<BoxCollider>().enabled);

            NpcController.SetNpcTarget(visitor, new Vector2(200f, 0f));
            visitor.GoToDynamicTarget(null);
            bool opened = false;
            for (int i = 0; i < 200; i++)
            {
                EngineLoop.RunFrame();
                opened |= !door.Clip.GetComponent<BoxCollider>().enabled;
            }
            Assert.True(opened);
            Assert.True(door.Clip.GetComponent<BoxCollider>().enabled);
        }
    }
}
