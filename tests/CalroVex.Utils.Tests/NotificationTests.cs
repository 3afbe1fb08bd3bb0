/*
 * Checks that MainAppNotify reaches the installed host. A NotifyRecord is checked through
 * serialization, through saving to a file and reading back, and through sending over UDP on
 * loopback. The name lookups for notification types and levels are checked last. Every round trip
 * is compared field by field with the record that produced it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CalroVex.PublicInterfaces.Utils.Enums;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class NotificationTests
    {
        [Fact]
        public void MainAppNotifyReachesTheHost()
        {
            // The installed host collects each notification as a level, number and message tuple
            // in Notes.
            var host = TestHost.Install();
            MainAppNotify.NotifyDialog(NotificationLevel.Warning, 7, "dialog");
            MainAppNotify.NotifyNoDialog(NotificationLevel.Error, 8, "no dialog");
            // NotifyDialogDebug reports at level Debug with the number 10000.
            MainAppNotify.NotifyDialogDebug("debug");
            Assert.Equal(new[] { "Warning 7 dialog", "Error 8 no dialog", "Debug 10000 debug" },
                host.Notes.ConvertAll(n => n.Item1 + " " + n.Item2 + " " + n.Item3));
        }

        private static NotifyRecord Record(string message)
        {
            // Each record gets a new Guid, and the other fields are fixed, so first and second
            // differ only in the Guid and the message.
            return new NotifyRecord((byte)NotifyRecord.NotificationType.Warning, 42, message, 0, Guid.NewGuid(),
                new DateTime(2020, 1, 2, 15, 4, 5), IPAddress.Loopback, "machine", "user");
        }

        private static void AssertSame(NotifyData expected, NotifyData actual)
        {
            // NotifyData is compared field by field, since the two objects are of different types.
            Assert.Equal(new object[] { expected.notificationType, expected.notificationNumber, expected.senderID, expected.ipAddress, expected.messageCounter, expected.timeSent, expected.machineID, expected.userID, expected.message },
                new object[] { actual.notificationType, actual.notificationNumber, actual.senderID, actual.ipAddress, actual.messageCounter, actual.timeSent, actual.machineID, actual.userID, actual.message });
        }

        [Fact]
        public void RecordSerializesSavesAndSendsAndReadsBack()
        {
            NotifyRecord first = Record("first"), second = Record("second");
            var read = new NotifyData(first.SerializeDataToByteArray(false));
            Assert.True(read.validData);
            AssertSame(first, read);
            // TimeSentString shows a two-digit year, month and day, then the time with
            // milliseconds.
            Assert.Equal("20-01-02 15:04:05.000", read.TimeSentString);
            byte[] changed = first.SerializeDataToByteArray(false);
            changed[55]++;      // a letter of the machine ID
            // The test expects one changed byte in the serialized data to make the record invalid.
            Assert.False(new NotifyData(changed).validData);

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + NotifyRecord.LifelineFileExtension);
            try
            {
                // Two saves to the same file append, so the two records are then read back in
                // order from one stream.
                Assert.True(first.SaveData(file) && second.SaveData(file));
                using (var stream = File.OpenRead(file))
                {
                    NotifyData a = new NotifyData(), b = new NotifyData();
                    Assert.True(a.ReadDataFromFileStream(stream) && b.ReadDataFromFileStream(stream));
                    AssertSame(first, a);
                    AssertSame(second, b);
                    // The stream ends right after the second record, with no trailing bytes.
                    Assert.Equal(stream.Length, stream.Position);
                }
            }
            finally
            {
                File.Delete(file);
            }

            // Port 0 lets the system pick a free port, which is then read back from LocalEndPoint.
            using (var listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // The receive timeout keeps the test from blocking forever if nothing arrives.
                listener.Client.ReceiveTimeout = 5000;
                Assert.True(second.SendData(IPAddress.Loopback, ((IPEndPoint)listener.Client.LocalEndPoint).Port));
                var from = new IPEndPoint(IPAddress.Any, 0);
                var received = new NotifyData(listener.Receive(ref from));
                Assert.True(received.validData);
                AssertSame(second, received);
            }
        }

        [Fact]
        public void NamesFoldIntoTypesAndLevels()
        {
            // Type names match without regard to case. Unknown text and null both give Unknown.
            Assert.Equal(NotifyRecord.NotificationType.SystemError, NotifyRecord.NotificationTypeFromString("SYSTEMERROR"));
            Assert.Equal(NotifyRecord.NotificationType.Unknown, NotifyRecord.NotificationTypeFromString("nonsense"));
            Assert.Equal(NotifyRecord.NotificationType.Unknown, NotifyRecord.NotificationTypeFromString(null));
            // Level names fold together: "Caution" and "user" give Warning, "Apocalypse" gives
            // Error and an empty string gives None.
            Assert.Equal(NotificationLevel.Warning, NotifyRecord.NotifcationLevelFromString("Caution"));
            Assert.Equal(NotificationLevel.Warning, NotifyRecord.NotifcationLevelFromString("user"));
            Assert.Equal(NotificationLevel.Error, NotifyRecord.NotifcationLevelFromString("Apocalypse"));
            Assert.Equal(NotificationLevel.None, NotifyRecord.NotifcationLevelFromString(""));
        }
    }
}
