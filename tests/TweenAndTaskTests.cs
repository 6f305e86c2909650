using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TweenAndTaskTests : EngineTest
    {
        // The win screen's star: its task queue waits the given ticks, then Activate flashes the
        // flare in (a HOTween fade) and the fade's completion callback fades it out again.
        [Fact]
        public void StarActivatesAfterItsPauseAndItsFlareFadesInThenOut()
        {
            GameObject clip = GOManager.LoadFromResources("WinScreen/Star");
            var star = new StarQuality(clip);
            UITexture flare = GOManager.GetChildByName(clip, "Flare").GetComponent<UITexture>();
            GameObject active = GOManager.GetChildByName(clip, "Active");
            active.SetActive(false);

            star.ActivateDelay(3);
            EngineLoop.RunFrames(3);
            Assert.False(active.activeSelf);
            EngineLoop.RunFrame();
            Assert.True(active.activeSelf);

            float highest = 0f;
            for (int i = 0; i < 30; i++)
            {
                EngineLoop.RunFrame();
                highest = Mathf.Max(highest, flare.alpha);
            }
            Assert.Equal(1f, highest, 2);
            Assert.Equal(0f, flare.alpha, 2);
            Assert.Equal(Vector3.one, active.transform.localScale);
        }
    }
}
