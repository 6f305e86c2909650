using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Tools;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CoreTests : EngineTest
    {
        // The hint window's timers: a one-shot fires on its count-th update and never again; a
        // repeating one fires every count updates.
        [Fact]
        public void HintWindowTimersFireOnceOrRepeat()
        {
            var hint = new HintWindow();
            int once = 0, again = 0;
            hint.AddTimer(3, () => once++);
            hint.AddTimer(2, () => again++, false);
            hint.UpdateTimers();
            hint.UpdateTimers();
            Assert.Equal(0, once);
            Assert.Equal(1, again);
            for (int i = 0; i < 7; i++) hint.UpdateTimers();
            Assert.Equal(1, once);
            Assert.Equal(4, again);
        }

        // The newspaper panel fades a shown tip in frame by frame, and out until the panel turns off.
        [Fact]
        public void NewspaperTipFadesInAndOut()
        {
            FrameCreator.Init();
            var clip = new GameObject("Newspaper");
            foreach (string name in new[] { "PaperBaseImage", "PaperBase", "TitleText", "Shadow", "ItemIcon" })
            {
                var child = new GameObject(name);
                child.transform.parent = clip.transform;
                if (name == "TitleText") child.AddComponent<tk2dTextMesh>(); else child.AddComponent<tk2dSprite>();
            }
            var paper = new NewspaperMessage();
            paper.Init(clip);
            paper.ShowMessage();
            EngineLoop.RunFrames(80);
            Assert.True(clip.transform.Find("TitleText").GetComponent<tk2dTextMesh>().color.a >= 1f);
            paper.HideMessage();
            EngineLoop.RunFrames(60);
            Assert.False(clip.activeSelf);
        }

        // An emitter that is not playing calls its stop callback once, not on every step.
        [Fact]
        public void StoppedEmitterCallsItsStopCallbackOnce()
        {
            var emitter = new GameObject("Emitter").AddComponent<ZennerelEmitter>();
            int stops = 0;
            emitter.OnStopAction = () => stops++;
            EngineLoop.RunFrames(10);
            Assert.Equal(1, stops);
        }

        // The light preview tool starts on a target that has no polygon container.
        [Fact]
        public void LightPreviewStartsOnATargetWithoutAPolygonContainer()
        {
            var tool = new GameObject("Tool").AddComponent<EquipShowStartTest>();
            tool.Target = new GameObject("Target");
            tool.InitLight();
            EngineLoop.RunFrames(2);
        }
    }
}
