using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.PublicInterfaces.Utils.Enums;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalroVex.Utils.Tests
{
    /// <summary>
    /// The caller's part: the host program that sets CalroVex.MainApp.App. Notifications are
    /// recorded in Notes. TestHost.Install() sets it and clears Notes.
    /// </summary>
    public class TestHost : IMainApp, INotifyable2
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "CalroVexUtilsTests");

        public static readonly TestHost Instance = new TestHost();

        public readonly List<Tuple<NotificationLevel, ushort, string, Exception>> Notes = new List<Tuple<NotificationLevel, ushort, string, Exception>>();

        private TestHost()
        {
            Prefs = new Preferences("CalroVexUtilsTests", Path.Combine(Root, "User"), Path.Combine(Root, "Data"));
            IdleScheduler = new Scheduler();
        }

        public static TestHost Install()
        {
            MainApp.App = Instance;
            Instance.Notes.Clear();
            return Instance;
        }

        public Form MainForm { get; set; }
        public IPreferences Prefs { get; private set; }
        public UserLevels UserLevel { get; set; }
        public IGuardian Guardian { get; set; }
        public bool GuardianCanCalibrate { get { return false; } }
        public IClientScheduler IdleScheduler { get; private set; }
        public bool IsShuttingDown { get; set; }
        public bool InBatchAnalysis { get; set; }
        public bool InvokeRequiredForUI { get { return false; } }
        public void BeginInvokeForUI(Delegate method, params object[] args) { method.DynamicInvoke(args); }
        public void InvokeForUI(Delegate method, params object[] args) { method.DynamicInvoke(args); }
        public string GetCurrentUserName() { return Environment.UserName; }
        public AppType AppType { get { return default(AppType); } }

        public void NotifyDialog(NotificationLevel level, ushort notificationCode, string message, Exception e = null, bool addPleaseContactTA = false, bool waitForUserResponseIfNonUIThread = false, List<ushort> clearingCodes = null)
        {
            Notes.Add(Tuple.Create(level, notificationCode, message, e));
        }

        public void NotifyDialogWithRequest(NotificationLevel level, ushort notificationCode, string message, Exception e = null, bool addPleaseContactTA = false, bool waitForUserResponseIfNonUIThread = false, List<ushort> clearingCodes = null)
        {
            Notes.Add(Tuple.Create(level, notificationCode, message, e));
        }

        public void NotifyNoDialog(NotificationLevel level, ushort notificationCode, string message, Exception e = null, bool ensureControlVisible = false)
        {
            Notes.Add(Tuple.Create(level, notificationCode, message, e));
        }

        public void NotifyNoDialogDebug(string message, Exception e = null, bool ensureControlVisible = false)
        {
            Notes.Add(Tuple.Create(NotificationLevel.Debug, (ushort)0, message, e));
        }

        public bool NotificationDialogDisplayed { get { return false; } }
        public void CloseDialog() { }
        public void ShowNext() { }
        public void ShowPrevious() { }
    }
}
