using System;
using System.Collections;
using System.Windows.Forms;

using CalroVex.PublicInterfaces.Utils;

namespace CalroVex.Utils
{
    /// <summary>
    /// Class that stores client scheduling info
    /// </summary>
    public class ClientInformation
    {
        /// <summary>
        /// Represents the client priority
        /// </summary>
        public int Priority;

        /// <summary>
        /// Minimum call time for the client
        /// </summary>
        public TimeSpan MinCallTime;

        /// <summary>
        /// Last time the client was called
        /// </summary>
        public DateTime LastTimeCalled;

        /// <summary>
        /// Handler used to call the client for idle processing
        /// </summary>
        public EventHandler Idle;

        /// <summary>
        /// Creates a new client information object
        /// </summary>
        /// <param name="priorityIn">Desired priority for the client</param>
        /// <param name="minCallTimeIn">Minimum time between client calls</param>
        /// <param name="idleIn">Handler to call to client</param>
        public ClientInformation(int priorityIn, TimeSpan minCallTimeIn, EventHandler idleIn)
        {
            Priority = priorityIn;
            MinCallTime = minCallTimeIn;
            Idle = idleIn;
            LastTimeCalled = DateTime.Now;
        }
    }

    /// <summary>
    /// Used for scheduling the idle time of the processor.
    /// </summary>
    public class Scheduler : IComparer, IClientScheduler
    {
        #region IComparer Members

        /// <summary>
        /// Compares objects
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(Object x, Object y)
        {
            // Orders by ascending Priority, then ascending MinCallTime. Non-client objects and
            // equal keys compare as 0, and the sort may reorder equal entries.
            int ret = 0;
            ClientInformation x1 = x as ClientInformation;
            ClientInformation y1 = y as ClientInformation;
            if (x1 != null && y1 != null)
            {
                if (x1.Priority > y1.Priority)
                    ret = 1;
                else if (x1.Priority == y1.Priority && x1.MinCallTime > y1.MinCallTime)
                    ret = 1;
                else if (x1.Priority < y1.Priority)
                    ret = -1;
                else if (x1.Priority == y1.Priority && x1.MinCallTime < y1.MinCallTime)
                    ret = -1;
            }
            return ret;
        }
        #endregion

        private const int IdleCallFailedEventId = 10470;

        private readonly ArrayList _clients;
        private readonly Timer _forceTimer;
        private DateTime _lastProcessTime;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Scheduler()
        {
            _clients = new ArrayList();
            // A Windows Forms timer ticks on the UI thread, so OnIdle never runs concurrently with
            // itself or with client registration.
            _forceTimer = new Timer {Interval = 1000};
            _forceTimer.Tick += forceTimer_Tick;
            _lastProcessTime = DateTime.Now;
        }

        void forceTimer_Tick(object sender, EventArgs e)
        {
            // _lastProcessTime only advances when OnIdle runs with at least one client, so with a
            // busy message loop the timer makes clients run about once a second.
            if ((DateTime.Now - _lastProcessTime).TotalMilliseconds > 1000)
            {
                // No message for just over a second, perform idle processing
                // This introduced to prevent starvation when the main UI thread
                // is running slower than expected.
                OnIdle(this, null);
            }
        }

        /// <summary>
        /// Adds a client to the processing list
        /// </summary>
        /// <param name="priority">Client priority</param>
        /// <param name="minCallTime">Minimum time between calls</param>
        /// <param name="idle">Handler to call</param>
        public void AddClientForIdleProcessing(int priority, TimeSpan minCallTime, EventHandler idle)
        {
            ClientInformation ci = new ClientInformation(priority, minCallTime, idle);
            _clients.Add(ci);
            // Kept sorted on each add so that OnIdle visits lower Priority numbers first.
            if (_clients.Count>1)
                _clients.Sort(this);
            _forceTimer.Start();
        }

        /// <summary>
        /// Removes a client from the idle processing list
        /// </summary>
        /// <param name="idle">Handler to remove (note used as key)</param>
        public void RemoveClientForIdleProcessing(EventHandler idle)
        {
            // Delegate equality compares target and method; only the first matching registration
            // is removed.
            for (int i = 0; i < _clients.Count; ++i)
            {
                ClientInformation ci = _clients[i] as ClientInformation;
                if (ci != null && ci.Idle == idle)
                {
                    _clients.Remove(ci);
                    break;
                }
            }
        }

        /// <summary>
        /// Invoked when the process is idle
        /// </summary>
        /// <param name="sender">Sending Object</param>
        /// <param name="e">EventArgs</param>
        public void OnIdle(Object sender, EventArgs e)
        {
            if (_clients.Count > 0)
            {
                for (int i = 0; i < _clients.Count; ++i)
                {
                    ClientInformation ci = _clients[i] as ClientInformation;
                    if (ci != null)
                    {
                        // LastTimeCalled starts at construction time, so a new client first runs
                        // only after MinCallTime. E.g. with MinCallTime 500 ms and a last call 300
                        // ms ago the client is skipped.
                        TimeSpan diff = DateTime.Now - ci.LastTimeCalled;
                        if (ci.MinCallTime.TotalMilliseconds < diff.TotalMilliseconds)
                        {
                            try
                            {
                                ci.Idle(this, e);
                            }
                            catch(Exception ex)
                            {
                                // The failure is reported without a dialog and the loop goes on,
                                // so one failing client does not block the others.
                                MainAppNotify.NotifyNoDialog(PublicInterfaces.Utils.Enums.NotificationLevel.Error, IdleCallFailedEventId, utilResources.NotifyIdleCallFailed, ex, false);
                            }
                            // Stamped after the call, even after an exception, so the interval is
                            // measured from the end of the previous call.
                            ci.LastTimeCalled = DateTime.Now;
                        }
                    }
                }
                _lastProcessTime = DateTime.Now;
            }
        }
    }
}
