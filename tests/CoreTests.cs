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
    }
}
