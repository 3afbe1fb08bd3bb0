namespace CalroVex.Utils
{
    using System;
    using System.ComponentModel;
    using CalroVex.CommonComponents.General;

    /// <summary>
    /// This class is used by other object to monitor changes made to the ScalarPool.
    /// </summary>
    public class ScalarPoolMonitor : IParametersChange, INotifyPropertyChanged, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the scalar pool this monitor is observing.
        /// </summary>
        protected ScalarPool Scalars { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new 'ScalarPoolMonitor' object.
        /// </summary>
        public ScalarPoolMonitor(ScalarPool scalars)
        {
            CheckParameter.ForNull(scalars, "The scalar pool cannot be null.");

            Scalars = scalars;

            // The pool's event holds a reference to this monitor, so it stays reachable until
            // Dispose removes the handler.
            Scalars.Events.OnChanged += OnScalarsChanged;

        }
        #endregion

        #region UI Events

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string property)
        {
            if (PropertyChanged == null)
            {
                return;
            }

            PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// This function cleans up all event subscriptions.
        /// </summary>
        public virtual void Dispose()
        {
            if (Scalars != null)
            {
                // Removing a handler that is not attached does nothing, so calling Dispose more
                // than once is harmless.
                Scalars.Events.OnChanged -= OnScalarsChanged;
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// This event handler gets called when the scalar pool has a scalar that reports its value has changed.
        /// </summary>
        private void OnScalarsChanged(object sender, MultipleEventArgs e)
        {
            // Notifications from senders that are not a ScalarPool are ignored.
            ScalarPool scalarPool = sender as ScalarPool;

            if (scalarPool != null)
            {
                using (Transaction.On(scalarPool))
                {
                    for (int i = 0; i < e.Count; i++)
                    {
                        // Entries that are not scalar changes are skipped; every scalar change
                        // raises its own notification.
                        ScalarChangedEventArgs scalarChange = e[i] as ScalarChangedEventArgs;

                        if (scalarChange != null)
                        {
                            // The property name is the scalar's Guid text, so bindings must use
                            // that string as the property path.
                            RaisePropertyChanged(scalarChange.ScalarId.ToString());
                        }
                    }
                }
            }
        }

        #endregion
    }
}
