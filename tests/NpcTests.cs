using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NpcTests : EngineTest
    {
        // A visitor of a level spawner is sent to a spot (NpcController makes a target there) and
        // walks to it with the game's mover, AIPath, at its walking speed.
        [Fact]
        public void SpawnedVisitorWalksToItsTargetAndArrives()
        {
            StartScene("test2");
            NpcBase visitor = LevelTests.Spawn("Visitor", Vector3.zero);
            NpcController.SetNpcTarget(visitor, new Vector2(100f, 0f));
            Assert.Equal(new Vector2(100f, 0f), (Vector2)visitor.GetCurrentTarget().transform.position);
            bool arrived = false;
            visitor.GoToDynamicTarget(() => arrived = true);

            EngineLoop.RunFrames(40);
            Vector3 halfway = visitor.GetNpcCompsData().Clip.transform.position;
            Assert.False(arrived);
            Assert.InRange(halfway.x, 20f, 80f);
            Assert.Equal(0f, halfway.y, 3);

            EngineLoop.RunFrames(80);
            Assert.True(arrived);
            Assert.Equal(new Vector2(100f, 0f), (Vector2)visitor.GetNpcCompsData().Clip.transform.position);
        }

        // A spot made for an event (as SetNpcRandomTarget makes one when every target is taken) is
        // listed once among the targets, and is gone from them once removed.
        [Fact]
        public void TargetMadeForAnEventIsListedOnceAndRemoved()
        {
            StartScene("test2");
            int count = TargetController.GetAllTargetsCount();
            TargetMono target = TargetController.CreateNewTargetForEvent(new Vector3(100f, 0f, 0f));
            Assert.Equal(count + 1, TargetController.GetAllTargetsCount());
            TargetController.RemoveTarget(target);
            Assert.Equal(count, TargetController.GetAllTargetsCount());
        }
    }
}
