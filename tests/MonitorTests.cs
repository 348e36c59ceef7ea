/*
 * Checks the monitor's background poll. Once the status reports connected, board readings land on
 * the heads, and the highest temperature becomes the status tip. The alarm flag rises on readings
 * that are too high or too low and clears when they return to range. Application close stops the
 * loop.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Xunit;

namespace ObriRa.NozzlePage.Tests
{
    public class MonitorTests
    {
        [Fact]
        public void PollPutsReadingsOnHeadsRaisesAndClearsTheAlarmAndStopsOnClose()
        {
            // Not disposed with using, since the test raises application close itself.
            var page = new Page();
            page.LoadProject();
            var heads = page.SprayCar.HeadList;
            page.Status.IsConnect = true;

            Until(() => heads[1].TemperatureList[1].RealValue == 33);
            Assert.Equal(22.5f, heads[1].VoltageList[1].RealValue);
            Assert.Equal(33, page.Status.TemperatureTip);
            Assert.False(page.Delegate.TempAlarm);

            page.Board.Temperature = "[[30,31],[32,46]]";
            Until(() => page.Delegate.TempAlarm);
            Assert.Equal(46, page.Status.TemperatureTip);
            page.Board.Temperature = "[[30,31],[32,33]]";
            Until(() => !page.Delegate.TempAlarm);
            page.Board.Temperature = "[[19,31],[32,33]]";
            // 19 raises the alarm too, so the range has a lower bound as well as an upper one.
            Until(() => page.Delegate.TempAlarm);

            page.Delegate.RaiseApplicationClose();
            page.Board.Temperature = "[[30,31],[32,34]]";
            // This waits longer than several polls; the reading staying at 33 shows the loop has
            // stopped.
            Thread.Sleep(1500);
            Assert.Equal(33, heads[1].TemperatureList[1].RealValue);
        }

        /// <summary>
        /// Rechecks every 50 ms and fails the test once 5 seconds pass.
        /// </summary>
        private static void Until(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(5), "the poll did not get there");
                Thread.Sleep(50);
            }
        }
    }
}
