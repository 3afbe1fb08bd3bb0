/*
 * Notification contracts: four methods post a message with a NotificationLevel, with or without a
 * dialog, and three of them also take a ushort code. Further members let a caller close the dialog
 * or step between notifications. A separate query returns NotifyRecord lists for a time window, a
 * limit and a filter.
 */
#region Using directives

using System;
using System.Collections.Generic;

using CalroVex.PublicInterfaces.Utils.Enums;

#endregion

namespace CalroVex.Utils
{
    public interface INotifyable2
    {
        /// <summary>
        /// The optional parameters default to null or false. C# compiles these defaults into each
        /// caller, so changing one here requires the callers to be rebuilt.
        /// </summary>
        void NotifyDialog(NotificationLevel level, ushort notificationCode, string message, Exception e = null, bool addPleaseContactTA = false, bool waitForUserResponseIfNonUIThread = false, List<ushort> clearingCodes = null);

        void NotifyDialogWithRequest(NotificationLevel level, ushort notificationCode, string message, Exception e = null, bool addPleaseContactTA = false, bool waitForUserResponseIfNonUIThread = false, List<ushort> clearingCodes = null);

        void NotifyNoDialog(NotificationLevel level, ushort notificationCode, string message, Exception e = null, bool ensureControlVisible = false);

        void NotifyNoDialogDebug(string message, Exception e = null, bool ensureControlVisible = false);

        bool NotificationDialogDisplayed
        {
            get;
        }

        void CloseDialog();

        void ShowNext();

        void ShowPrevious();
    }

    public interface IQueryNotifications
    {
        List<NotifyRecord> QueryNotificationsToStream(DateTime timeStart, DateTime timeEnd, int limit, string filter);
    }
}
