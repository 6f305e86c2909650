/*
 * Logs the same exception three times, pumps frames until the error server has received a report
 * holding its message, keeps pumping a while longer, then checks that only one such report
 * arrived.
 */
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
            // Throwing and catching gives each logged exception a stack trace from this same spot.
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
            Func<int> reports = () => Server.Received.Count(r => r.Fields.Values.Any(v => v.Contains("party broke")));
            for (int i = 0; i < 5000 && reports() == 0; i++)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(1);
            }
            // The extra frames give any duplicate report time to arrive before counting.
            for (int i = 0; i < 300; i++)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(1);
            }
            Assert.Equal(1, reports());
        }
    }
}
