using System;
using System.Collections.Generic;
using System.Resources;
using System.Threading;
using CalroVex.PublicInterfaces.Utils.Enums;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class SchedulerTests
    {
        [Fact]
        public void RunsDueClientsInPriorityOrderAndReportsAFailingOne()
        {
            var host = TestHost.Install();
            var scheduler = new Scheduler();
            var calls = new List<string>();
            EventHandler low = (s, e) => calls.Add("low");
            EventHandler failing = (s, e) => { calls.Add("failing"); throw new InvalidOperationException("boom"); };
            EventHandler high = (s, e) => calls.Add("high");
            EventHandler notDue = (s, e) => calls.Add("notDue");
            scheduler.AddClientForIdleProcessing(3, TimeSpan.Zero, low);
            scheduler.AddClientForIdleProcessing(2, TimeSpan.Zero, failing);
            scheduler.AddClientForIdleProcessing(1, TimeSpan.Zero, high);
            scheduler.AddClientForIdleProcessing(0, TimeSpan.FromHours(1), notDue);
            Thread.Sleep(20);

            scheduler.OnIdle(null, EventArgs.Empty);
            foreach (EventHandler client in new[] { low, failing, high, notDue })
                scheduler.RemoveClientForIdleProcessing(client);

            Assert.Equal(new[] { "high", "failing", "low" }, calls);
            var note = Assert.Single(host.Notes);
            Assert.Equal(NotificationLevel.Error, note.Item1);
            Assert.Equal(new ResourceManager("CalroVex.Utils.utilResources", typeof(Scheduler).Assembly).GetString("NotifyIdleCallFailed"), note.Item3);
            Assert.Equal("boom", note.Item4.Message);
        }
    }
}
