using System;
using System.Collections.Generic;
using CalroVex.CommonComponents.General;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class ScalarPoolMonitorTests
    {
        [Fact]
        public void RaisesPropertyChangedForEachScalarOfOneBatch()
        {
            var pool = new ScalarPool();
            var monitor = new ScalarPoolMonitor(pool);
            var names = new List<string>();
            monitor.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            Guid a = Guid.NewGuid(), b = Guid.NewGuid();

            using (Transaction.On(pool))
            {
                pool.Events.Changed(new ScalarChangedEventArgs(a));
                pool.Events.Changed(new SingleEventArgs(1));
                pool.Events.Changed(new ScalarChangedEventArgs(b));
                Assert.Empty(names);
            }
            Assert.Equal(new[] { a.ToString(), b.ToString() }, names);

            monitor.Dispose();
            pool.Events.Changed(new ScalarChangedEventArgs(a));
            Assert.Equal(2, names.Count);
        }
    }
}
