using System.Linq;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.MobileTabletWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CoreTests : EngineTest
    {
        // The main menu's start loads the tables; PartyData's own parser (the JsonFx reader) reads
        // the month-top table: enums by name, the value ranges as arrays, one row per behaviour
        // and grade.
        [Fact]
        public void PartyDataParsesTheMonthTopTable()
        {
            StartScene("MainMenu");
            var rows = PartyData.GetTopPersonList();
            Assert.Equal(12, rows.Count);
            TopPersonData likes = rows.Single(r => r.PersonTopBeh == MobileTabletLeader.PersonTopBehE.Alpha
                                                  && r.TopGradeType == MobileTabletLeader.TopGradeTypeE.Likes);
            Assert.Equal(new[] { 3, 6 }, likes.Common);
            Assert.Equal(new[] { 15, 18 }, likes.Velvet);
        }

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

        // The frame manager hangs its holder object under the scene's EnterPoint, keeping its
        // local place; GetChildByName looks one level down only and answers null for a name the
        // object does not hold.
        [Fact]
        public void FrameCreatorHolderHangsUnderTheEnterPoint()
        {
            var enter = new GameObject("EnterPoint");
            enter.transform.position = new Vector3(5f, 0f, 0f);
            Assets.Scripts.Core.FrameManager.FrameCreator.Init();
            GameObject holder = enter.GetChildByName("FrameCreator");
            Assert.NotNull(holder);
            Assert.Same(enter.transform, holder.transform.parent);
            Assert.Equal(Vector3.zero, holder.transform.localPosition);
            GOManager.SetParent(holder, new GameObject("Deep"));
            Assert.Null(enter.GetChildByName("Deep"));
            Assert.Null(GOManager.GetChildByName(enter, "Missing"));
        }
    }
}
