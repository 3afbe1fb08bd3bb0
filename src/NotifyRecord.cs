/*
 * Specializes NotifyData for creating records. Its constructors fill the serialized fields from
 * arguments, stamp each record with the next value of a process-wide counter, and pack an IPv4
 * address into ipAddress. Static helpers map severity names to its NotificationType enum or to the
 * coarser NotificationLevel. Other helpers build daily log file names from format constants and
 * the current local date. SendData(IPAddress) sends to the fixed port 1966.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CalroVex.PublicInterfaces.Utils.Enums;

namespace CalroVex.Utils
{
    public class NotifyRecord : NotifyData
    {
        /// <summary>
        /// Shared by every instance and advanced with Interlocked.Increment, so concurrent
        /// constructors never get the same value; the first record gets 1.
        /// </summary>
        static Int64 _instanceMessageCounter = 0;

        /// <summary>
        /// Values run from User = 0 up to Unknown = 13.
        /// </summary>
        public enum NotificationType
        {
            User,
            Debug,
            Information,
            Caution,
            Warning,
            Forbidden,
            Abort,
            SystemError,
            EnvironmentalError,
            Error,
            Critical,
            Catastrophic,
            Apocalypse,
            Unknown // for backwards compatibility this must stay last
        };

        /// <summary>
        /// Lowercases the input and matches exact enum names. Null, empty or unrecognised text,
        /// including "unknown", gives Unknown.
        /// </summary>
        public static NotifyRecord.NotificationType NotificationTypeFromString(string stringName)
        {
            NotificationType Value = NotificationType.Unknown;
            if (!String.IsNullOrEmpty(stringName))
            {
                string lowerString = stringName.ToLower();
                switch (lowerString)
                {
                    case "user":
                        Value = NotificationType.User;
                        break;
                    case "debug":
                        Value = NotificationType.Debug;
                        break;
                    case "information":
                        Value = NotificationType.Information;
                        break;
                    case "caution":
                        Value = NotificationType.Caution;
                        break;
                    case "warning":
                        Value = NotificationType.Warning;
                        break;
                    case "forbidden":
                        Value = NotificationType.Forbidden;
                        break;
                    case "abort":
                        Value = NotificationType.Abort;
                        break;
                    case "systemerror":
                        Value = NotificationType.SystemError;
                        break;
                    case "environmentalerror":
                        Value = NotificationType.EnvironmentalError;
                        break;
                    case "error":
                        Value = NotificationType.Error;
                        break;
                    case "critical":
                        Value = NotificationType.Critical;
                        break;
                    case "catastrophic":
                        Value = NotificationType.Catastrophic;
                        break;
                    case "apocalypse":
                        Value = NotificationType.Apocalypse;
                        break;
                }
            }
            return Value;
        }
        /// <summary>
        /// Folds the same names into four levels. Debug and information map to themselves; caution,
        /// user and warning map to Warning; the other known names map to Error; anything else,
        /// including null or empty, maps to None.
        /// </summary>
        public static NotificationLevel NotifcationLevelFromString(string stringName)
        {
            NotificationLevel Value = NotificationLevel.None;
            if (!String.IsNullOrEmpty(stringName))
            {
                string lowerString = stringName.ToLower();
                switch (lowerString)
                {
                    case "debug":
                        Value = NotificationLevel.Debug;
                        break;
                    case "information":
                        Value = NotificationLevel.Information;
                        break;
                    case "caution":
                    case "user":
                    case "warning":
                        Value = NotificationLevel.Warning;
                        break;
                    case "forbidden":
                    case "abort":
                    case "systemerror":
                    case "environmentalerror":
                    case "error":
                    case "critical":
                    case "catastrophic":
                    case "apocalypse":
                        Value = NotificationLevel.Error;
                        break;
                }
            }
            return Value;
        }
        public NotifyRecord() : base() { }

        /// <summary>
        /// Resolves the local host's addresses through DNS on every call, and a lookup failure
        /// throws out of the constructor. The time stamp is DateTime.Now, in local time.
        /// </summary>
        public NotifyRecord(byte notificationTypeIn, UInt16 notificationNumberIn, String messageIn, UInt32 messageIDIn, Guid senderIDIn, String machineIDIn, String userIDIn)
            : base()
        {
            string hostName = Dns.GetHostName();
            IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
            IPAddress[] addressList = hostEntry.AddressList;
            // The last IPv4 address the host entry lists is used. With none, 0 is stored.
            IPAddress lastIPv4 = Array.FindLast(addressList, a => a.AddressFamily == AddressFamily.InterNetwork);
            SetInternals(notificationTypeIn, notificationNumberIn, messageIn, messageIDIn, senderIDIn, DateTime.Now, lastIPv4 ?? new IPAddress(0), machineIDIn, userIDIn);
        }
        /// <summary>
        /// Takes the time and address from the caller and does no DNS lookup.
        /// </summary>
        public NotifyRecord(byte notificationTypeIn, UInt16 notificationNumberIn, String messageIn, UInt32 messageIDIn, Guid senderIDIn, DateTime timeIn, System.Net.IPAddress ipAddressIn, String machineIDIn, String userIDIn)
            : base()
        {
            SetInternals(notificationTypeIn, notificationNumberIn, messageIn, messageIDIn, senderIDIn, timeIn, ipAddressIn, machineIDIn, userIDIn);
        }

        /// <summary>
        /// Assigns every serialized field except byteCount and checksum, which
        /// SerializeDataToByteArray computes, and leaves timeOffset unchanged.
        /// </summary>
        protected void SetInternals(byte notificationTypeIn, UInt16 notificationNumberIn, String messageIn, UInt32 messageIDIn, Guid senderIDIn, DateTime timeIn, System.Net.IPAddress ipAddressIn, String machineIDIn, String userIDIn)
        {
            base.notificationType = notificationTypeIn;
            base.notificationNumber = notificationNumberIn;
            base.message = messageIn;
            base.messageID = messageIDIn;
            base.senderID = senderIDIn;
            base.timeSent = timeIn.Ticks;

            base.machineID = machineIDIn;
            base.userID = userIDIn;
            // Packs the first four address bytes with byte 0 in the low 8 bits, so the first
            // dotted octet is the least significant. An IPv6 address keeps only its first 4 bytes.
            // Shifting a byte above 127 left by 24 goes negative as an int, but the uint cast
            // keeps the bit pattern, so ipAddress stays between 0 and 4294967295.
            byte[] ip = ipAddressIn.GetAddressBytes();
            base.ipAddress = (UInt32)(ip[3] << 24);
            base.ipAddress += (UInt32)(ip[2] << 16);
            base.ipAddress += (UInt32)(ip[1] << 8);
            base.ipAddress += (UInt32)(ip[0]);
            // The Int64 counter value is reinterpreted as UInt64.
            base.messageCounter = (UInt64)Interlocked.Increment(ref _instanceMessageCounter);
        }



        public const String ExceptionMarker = "\n#Exception#\n";
        public const String LifelineFileExtension = ".tlog";
        public const String TriosDailyFileName = "Trios-{1:D2}-{2:D2}-{3:D4}.tlog";
        public const String TriosDailyFileNameXML = "Trios-{1:D2}-{2:D2}-{3:D4}.xml";
        /// <summary>
        /// Fills the friendly-name pattern with {0} as the port and {1} month, {2} day and {3} year
        /// from local time. The Trios patterns ignore the port, while LifelineDailyFileName pads it
        /// to four digits: port 42 gives Lifeline0042- followed by the month, day and year.
        /// </summary>
        public static String GetDailyFileName(String friendlyName, Int32 portNumber)
        {
            DateTime now = DateTime.Now;
            return String.Format(friendlyName, portNumber, now.Month, now.Day, now.Year);
        }

        public const String LifelineDailyFileName = "Lifeline{0:D4}-{1:D2}-{2:D2}-{3:D4}.tlog";
        /// <summary>
        /// Default UDP port used by SendData(IPAddress).
        /// </summary>
        public const Int32 PortNumber = 1966;
        public const string KeepUpdatedString = "/liveupdates";

        /// <summary>
        /// Returns NotifyData.SendData's result on PortNumber, with the same exception handling.
        /// </summary>
        public Boolean SendData(IPAddress toAddress)
        {
            return SendData(toAddress, NotifyRecord.PortNumber);
        }
    }
}
