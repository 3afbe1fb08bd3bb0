using System.Collections.Generic;
using CalroVex.PublicInterfaces.Utils.Enums;

namespace CalroVex.Utils
{
    /// <summary>
    /// Class used to reach Notify methods which are implemented by the MAIN ITA.
    /// The MAIN ITA needs to implement INotifyable2 interface.
    /// </summary>
    public static class MainAppNotify
    {
        private static INotifyable2 _appNotify2;
        private static INotifyable2 AppNotify2
        {
            get
            {
                if (_appNotify2 == null)
                    _appNotify2 = MainApp.App as INotifyable2;
                return _appNotify2;
            }
        }

        /// <summary>
        /// If the currently active ITA is open in ViewMode.Dialog it will display the dialog while making sure
        /// whatever changes are necessary to be able to do so are taken care of.
        /// 
        /// If the currently active ITA is open in ViewMode.EmbeddedView, this method will call
        /// GoToITAViewMode(ViewMode.Dialog) before notifying. No ITA is to close itself, nor expect to be closed.
        /// 
        /// All ITAs are to unsubscribe from this notification. (This also takes care of resetting the active ITA and
        /// resuming ongoing waits.)
        /// </summary>
        public static void NotifyDialog(NotificationLevel level, ushort notificationCode, string message, System.Exception e = null, bool addPleaseContactTA = false, bool waitForUserResponseIfNonUIThread = false, System.Collections.Generic.List<ushort> clearingCodes = null)
        {
            if (AppNotify2 != null)
                AppNotify2.NotifyDialog(level, notificationCode, message, e, addPleaseContactTA, waitForUserResponseIfNonUIThread, clearingCodes);
        }

        /// <summary>
        /// If the currently active ITA is open in ViewMode.Dialog it will display the dialog while making sure
        /// whatever changes are necessary to be able to do so are taken care of.
        /// 
        /// If the currently active ITA is open in ViewMode.EmbeddedView, this method will call
        /// GoToITAViewMode(ViewMode.Dialog) before notifying. No ITA is to close itself, nor expect to be closed.
        /// 
        /// All ITAs are to unsubscribe from this notification. (This also takes care of resetting the active ITA and
        /// resuming ongoing waits.)
        /// </summary>
        public static void NotifyDialogWithRequest(NotificationLevel level, ushort notificationCode, string message, System.Exception e = null, bool addPleaseContactTA = false, bool waitForUserResponseIfNonUIThread = false, System.Collections.Generic.List<ushort> clearingCodes = null)
        {
            if (AppNotify2 != null)
                AppNotify2.NotifyDialogWithRequest(level, notificationCode, message, e, addPleaseContactTA, waitForUserResponseIfNonUIThread, clearingCodes);
        }

        /// <summary>
        /// No immediate changes are done to the currently active ITA or to its mode.
        /// 
        /// If the currently active ITA is open in ViewMode.EmbeddedView and it exists as an option in the SideTabBar,
        /// the SideTabBar option that corresponds to that ITA's Guid will blink f. e. if the ITA is the active option,
        /// it will keep blinking until/after the user opens (switches to) the ITA.
        /// </summary>
        public static void NotifyNoDialog(NotificationLevel level, ushort notificationCode, string message, System.Exception e = null, bool ensureControlVisible = false)
        {
            if (AppNotify2 != null)
                AppNotify2.NotifyNoDialog(level, notificationCode, message, e, ensureControlVisible);
        }

        public static void NotifyNoDialogDebug(string message, System.Exception e = null, bool ensureControlVisible = false)
        {
            if (AppNotify2 != null)
                AppNotify2.NotifyNoDialog(NotificationLevel.Debug, 10000, message, e, ensureControlVisible);
        }

        public static void NotifyNoDialogDebugDebugConfigOnly(string message, System.Exception e = null, bool ensureControlVisible = false)
        {
#if DEBUG
            NotifyNoDialogDebug(message, e, ensureControlVisible);
#endif
        }

        /// <summary>
        /// If the currently active ITA is open in ViewMode.Dialog it will display the dialog while making sure
        /// whatever changes are necessary to be able to do so are taken care of.
        /// 
        /// If the currently active ITA is open in ViewMode.EmbeddedView, this method will call
        /// GoToITAViewMode(ViewMode.Dialog) before notifying. No ITA is to close itself, nor expect to be closed.
        /// 
        /// All ITAs are to unsubscribe from this notification. (This also takes care of resetting the active ITA and
        /// resuming ongoing waits.)
        /// </summary>
        public static void NotifyDialogDebugDebugConfigOnly(string message, System.Exception e = null, bool addPleaseContactTA = false, bool waitForUserResponseIfNonUIThread = false, List<ushort> clearingCodes = null)
        {
#if DEBUG
            NotifyDialogDebug(message, e, addPleaseContactTA, waitForUserResponseIfNonUIThread, clearingCodes);
#endif
        }

        /// <summary>
        /// If the currently active ITA is open in ViewMode.Dialog it will display the dialog while making sure
        /// whatever changes are necessary to be able to do so are taken care of.
        /// 
        /// If the currently active ITA is open in ViewMode.EmbeddedView, this method will call
        /// GoToITAViewMode(ViewMode.Dialog) before notifying. No ITA is to close itself, nor expect to be closed.
        /// 
        /// All ITAs are to unsubscribe from this notification. (This also takes care of resetting the active ITA and
        /// resuming ongoing waits.)
        /// </summary>
        public static void NotifyDialogDebug(string message, System.Exception e = null, bool addPleaseContactTA = false, bool waitForUserResponseIfNonUIThread = false, System.Collections.Generic.List<ushort> clearingCodes = null)
        {
            if (AppNotify2 != null)
                AppNotify2.NotifyDialog(NotificationLevel.Debug, 10000, message, e, addPleaseContactTA, waitForUserResponseIfNonUIThread, clearingCodes);
        }

        /// <summary>
        /// Usually needs to be run from within the UI thread
        /// </summary>
        public static void CloseDialog()
        {
            if (AppNotify2 != null)
                AppNotify2.CloseDialog();
        }

        /// <summary>
        /// Usually needs to be run from within the UI thread
        /// </summary>
        public static void ShowNext()
        {
            if (AppNotify2 != null)
                AppNotify2.ShowNext();
        }

        /// <summary>
        /// Usually needs to be run from within the UI thread
        /// </summary>
        public static void ShowPrevious()
        {
            if (AppNotify2 != null)
                AppNotify2.ShowPrevious();
        }
    }
}
