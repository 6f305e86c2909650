using System;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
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
            EngineLoop.LoadScene("test2");
            _out.WriteLine("load " + GameObject.Find("AssetRoot").transform.position);
            for (int i = 0; i < 3; i++) { EngineLoop.RunFrame(); _out.WriteLine(i + " " + GameObject.Find("AssetRoot").transform.position); }
        }

        [Fact]
        public void SpawnedVisitorWalksToItsTargetAndArrives()
        {
            StartScene("test2");
            NpcBase visitor = LevelTests.Spawn("Visitor", Vector3.zero);
            NpcController.SetNpcTarget(visitor, new Vector2(100f, 0f));
            for (var t = visitor.GetDynamicTarget().transform; t != null; t = t.parent) _out.WriteLine(t.name + " local " + t.localPosition + " world " + t.position);
            bool arrived = false;
            visitor.GoToDynamicTarget(() => arrived = true);
            var clip = visitor.GetNpcCompsData().Clip;
            var ai = visitor.GetNpcCompsData().AiPathScript;
            for (int i = 0; i < 40; i++)
            {
                EngineLoop.RunFrames(5);
                _out.WriteLine(i + " " + clip.transform.position + " speed " + ai.Speed + " en " + ai.enabled + " dt " + Time.deltaTime + " tgt " + visitor.GetDynamicTarget()?.transform.position + " arrived " + arrived);
            }
            Assert.True(arrived);
        }
    }
}
