/*
 * Tests AppViewSettingsBase through minimal subclasses whose serialization does nothing. A chunk
 * handed to the settings shares their transaction manager, and its change events reach the
 * settings' OnChanged with the settings as sender. Inside a transaction those changes are held and
 * delivered as one batch when the transaction is disposed. Dirty raises its event only when the
 * value changes. Both refresh directions throw when there is no physical view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class ViewSettingsTests
    {
        class Chunk : AppViewSettingsChunkBase
        {
            public override void FastWrite(BinaryWriter writer, object o) { }
            public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o) { return true; }
        }

        class Settings : AppViewSettingsBase
        {
            /// <summary>
            /// The chunk is attached through DataSettings; the tests expect it then to share the
            /// settings' TransactionManager.
            /// </summary>
            public Settings(Chunk chunk) : base(1) { DataSettings = chunk; }
            public override void FastWrite(BinaryWriter writer, object o) { }
            public override bool FastRead(BinaryReader reader, IFastSerializationLog log, object o) { return true; }
        }

        [Fact]
        public void ChunkChangesReachTheSettingsBatchedByTransaction()
        {
            var chunk = new Chunk();
            var settings = new Settings(chunk);
            Assert.Same(settings.TransactionManager, chunk.TransactionManager);
            var batches = new List<int>();
            // Each entry records e.Count, the number of changes delivered in one notification.
            settings.Events.OnChanged += (s, e) => { Assert.Same(settings, s); batches.Add(e.Count); };

            chunk.Events.Changed(new SingleEventArgs(7));
            // Outside a transaction a change arrives at once as a batch of one.
            Assert.Equal(new[] { 1 }, batches);

            using (Transaction.On(settings))
            {
                chunk.Events.Changed(new SingleEventArgs(7));
                chunk.Events.Changed(new SingleEventArgs(8));
                // While the transaction is open both changes are held, so no new batch has
                // arrived.
                Assert.Single(batches);
            }
            // Disposing the transaction delivers the two held changes together as a batch of 2.
            Assert.Equal(new[] { 1, 2 }, batches);
        }

        [Fact]
        public void DirtyRaisesOncePerChangeAndRefreshNeedsAView()
        {
            var settings = new Settings(new Chunk());
            int raised = 0;
            settings.DirtyStateChanged += (s, e) => raised++;
            settings.Dirty = true;
            // Setting the same value again raises nothing.
            settings.Dirty = true;
            Assert.Equal(1, raised);

            // The expected message comes from the library's resource table under its key, so the
            // comparison follows whatever text the current culture resolves to.
            var text = new ResourceManager("CalroVex.Utils.utilResources", typeof(AppViewSettingsBase).Assembly)
                .GetString("AppViewSettingsBase_RefreshFromView_Attempt_to_refresh_view_when_no_physical_view_exists");
            // An empty lookup would make the message comparisons pass trivially.
            Assert.False(string.IsNullOrEmpty(text));
            Assert.Equal(text, Assert.Throws<InvalidOperationException>(() => settings.RefreshView()).Message);
            Assert.Equal(text, Assert.Throws<InvalidOperationException>(() => settings.RefreshFromView()).Message);
        }
    }
}
