/*
 * Runs a demo window for the library. Host stands in as the application and prints every
 * notification to the console, and Main registers it in MainApp.App before it builds any control.
 * Main then drives the idle scheduler from Application.Idle. It parses an APNG file (the first
 * argument, else ThreeFrames.png beside the executable) into an AnimatedPNGBox and shows
 * PlotSettings in a PropertyGrid whose labels come from SettingsConverter. MainForm is set on the
 * host only after the form exists, so the UI invoke members have a form to marshal to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.Utils;
using CalroVex.Utils.PNGLib;
using CalroVex.Utils.PropertyHandling;

namespace CalroVex.Utils.Example
{
    /// <summary>
    /// The caller's part: the host that the program hands the library. Notifications go to the console.
    /// </summary>
    class Host : IMainApp, INotifyable2
    {
        public Form MainForm { get; set; }
        public IPreferences Prefs { get; } = new Preferences("CalroVexUtilsExample", Path.GetTempPath(), Path.GetTempPath());
        public UserLevels UserLevel { get { return UserLevels.Normal; } }
        public IGuardian Guardian { get; set; }
        public bool GuardianCanCalibrate { get { return false; } }
        public IClientScheduler IdleScheduler { get; } = new Scheduler();
        public bool IsShuttingDown { get; set; }
        public bool InBatchAnalysis { get; set; }
        /// <summary>
        /// Reports false while MainForm is null; BeginInvokeForUI and InvokeForUI need MainForm to
        /// be set.
        /// </summary>
        public bool InvokeRequiredForUI { get { return MainForm != null && MainForm.InvokeRequired; } }
        public void BeginInvokeForUI(Delegate method, params object[] args) { MainForm.BeginInvoke(method, args); }
        public void InvokeForUI(Delegate method, params object[] args) { MainForm.Invoke(method, args); }
        public string GetCurrentUserName() { return Environment.UserName; }
        public AppType AppType { get { return default(AppType); } }

        /// <summary>
        /// Prints the level, code, message and exception and ignores the remaining arguments; the
        /// other Notify methods pass on only these four values.
        /// </summary>
        public void NotifyDialog(NotificationLevel level, ushort code, string message, Exception e = null, bool addPleaseContactTA = false, bool waitForUserResponseIfNonUIThread = false, List<ushort> clearingCodes = null)
        {
            Console.WriteLine("{0} {1}: {2} {3}", level, code, message, e);
        }

        public void NotifyDialogWithRequest(NotificationLevel level, ushort code, string message, Exception e = null, bool addPleaseContactTA = false, bool waitForUserResponseIfNonUIThread = false, List<ushort> clearingCodes = null)
        {
            NotifyDialog(level, code, message, e);
        }

        public void NotifyNoDialog(NotificationLevel level, ushort code, string message, Exception e = null, bool ensureControlVisible = false)
        {
            NotifyDialog(level, code, message, e);
        }

        public void NotifyNoDialogDebug(string message, Exception e = null, bool ensureControlVisible = false)
        {
            NotifyDialog(NotificationLevel.Debug, 0, message, e);
        }

        public bool NotificationDialogDisplayed { get { return false; } }
        public void CloseDialog() { }
        public void ShowNext() { }
        public void ShowPrevious() { }
    }

    class SettingsConverter : LocalizedPropertiesTypeConverter
    {
        static readonly Dictionary<string, string> Names = new Dictionary<string, string>
        {
            { "LineColor_DisplayName", "Line colour" },
            { "LabelFont_DisplayName", "Label font" },
            { "ShowGrid_DisplayName", "Show grid" },
        };

        /// <summary>
        /// Maps a resource name such as "ShowGrid_DisplayName" to its label; any other name gives
        /// null.
        /// </summary>
        protected override string GetString(string stringName)
        {
            string text;
            return Names.TryGetValue(stringName, out text) ? text : null;
        }
    }

    /// <summary>
    /// The attribute routes the grid's display names through SettingsConverter, and ShowGrid's
    /// value text comes from YesNoBooleanConverter.
    /// </summary>
    [TypeConverter(typeof(SettingsConverter))]
    class PlotSettings
    {
        public TAColorProperty LineColor { get; set; } = new TAColorProperty(Color.Red);
        public FontProperty LabelFont { get; set; } = new FontProperty("Arial", 10);
        [TypeConverter(typeof(YesNoBooleanConverter))]
        public bool ShowGrid { get; set; } = true;
    }

    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var host = new Host();
            MainApp.App = host;
            // The cast holds because IdleScheduler is always created as a Scheduler.
            Application.Idle += ((Scheduler)host.IdleScheduler).OnIdle;

            string file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ThreeFrames.png");
            var form = new Form { Text = "CalroVex.Utils example", Size = new Size(520, 360) };
            var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = new PlotSettings() };
            var box = new AnimatedPNGBox { Dock = DockStyle.Left, Image = new APNG(file) };
            // The Fill grid is added before the Left-docked box because WinForms docks the
            // last-added control first, so the box takes its strip and the grid fills the rest.
            form.Controls.Add(grid);
            form.Controls.Add(box);
            // MainForm is set before Application.Run so that invoke calls made while the form runs
            // reach it.
            host.MainForm = form;
            Application.Run(form);
        }
    }
}
