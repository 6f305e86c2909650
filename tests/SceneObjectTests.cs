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
        // An object of the level on the objects' layer (8) with a deep collider, as in LevelTests.
        static UObjectBase CreateObject(string path, UObjectBase.ObjectAiTypeE type, Vector3 pos)
        {
            UObjectBase obj = UObjectsController.CreateUObj(pos, path, type, ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null);
            obj.Clip.layer = 8;
            obj.Clip.GetComponent<BoxCollider>().size = new Vector3(8f, 8f, 400f);
            return obj;
        }

        // A stunning bomb arms itself when it is placed; when its timer ends it stuns the visitor
        // beside it and plays its particles.
        [Fact]
        public void StunningBombStunsTheVisitorBesideItWhenItsTimerEnds()
        {
            StartScene("test2");
            NpcBase visitor = LevelTests.Spawn("Visitor", new Vector3(100f, 50f, 0f));
            CreateObject("Bomb", UObjectBase.ObjectAiTypeE.StrunningBomb, new Vector3(100f, 50f, 0f));
            // Its stun is as long as the weapon's StunTime (none here): look for it frame by frame.
            bool stunned = false;
            for (int i = 0; i < 440 && !stunned; i++)
            {
                EngineLoop.RunFrames(1);
                stunned = visitor.StatusData.IsStuned;
            }
            Assert.True(stunned);
        }

        // A room fire set by the player burns out after its delay and 1900 ticks, also in a room
        // whose fire has no red light to pulse.
        [Fact]
        public void RoomFireWithoutARedLightBurnsOut()
        {
            StartScene("test2");
            UObjectBase fire = CreateObject("RoomFire", UObjectBase.ObjectAiTypeE.RoomFire, new Vector3(100f, 50f, 0f));
            string path = "InProgress/RedLight";
            for (Transform t = fire.Clip.transform; t != null; t = t.parent) path = t.name + "/" + path;
            EngineLoop.Absent.Add(path);
            fire.Use();
            EngineLoop.RunFrames(2800);
            Assert.False(fire.Clip.transform.Find("InProgress").gameObject.activeSelf);
        }
    }
}
