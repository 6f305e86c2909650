using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ServerTests : EngineTest
    {
        static void Fail()
        {
            try { throw new InvalidOperationException("party broke"); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // An exception logged three times from the same place reaches the game's error server once.
        [Fact]
        public void RepeatedExceptionIsReportedOnce()
        {
            App.Server.ServerRequest.Init();
            ErrorReporting.Instance.SteamPlayerId = 7;
            for (int i = 0; i < 3; i++) Fail();
            for (int i = 0; i < 600; i++)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(1);
            }
            var reports = Server.Received.Where(r => r.Fields.Values.Any(v => v.Contains("party broke"))).ToList();
            Assert.Single(reports);
        }
    }
}
