/*
 * Holds up to three settings chunks (data, data procedure and presentation), an optional bound
 * physical view, a dirty flag and a transaction manager. Assigning a chunk first unsubscribes,
 * disposes and detaches the previous one. It then connects the new one, so the chunk's
 * untransacted changes are re-raised through this object's Events and it shares the same
 * transaction manager. The manager's start and end events keep Events in step with its
 * transactions. Its Key replaces this object's lock object, and chunks take their lock from the
 * same manager. Derived classes supply the binary serialization and may override the variable,
 * zone and file id hooks, which do nothing here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.PublicInterfaces;

namespace CalroVex.Utils
{
    /// <summary>
    /// Base class for implementation of <see cref="IAppViewSettings"/>
    /// </summary>
    public abstract class AppViewSettingsBase : IAppViewSettings, IDirty, IVeryFastSerializable, ITransactionable, IDisposable, IAppViewSettingsState
    {
        /// <summary>
        /// Pairs a saved settings object with a list of ids to ignore. The one-argument constructor
        /// leaves IdsToIgnore null, so readers must allow for a null list.
        /// </summary>
        public class AppViewSave
        {
            public AppViewSave(AppViewSettingsSave settings)
            {
                Settings = settings;
            }
            public AppViewSave(AppViewSettingsSave settings, List<Guid> idsToIgnore)
            {
                Settings = settings;
                IdsToIgnore = idsToIgnore;
            }
            public AppViewSettingsSave Settings { get; set; }
            public List<Guid> IdsToIgnore { get; set; }
        }

        /// <summary>
        /// Indicates if there is a physical view of this settings is bound
        /// </summary>
        private IAppView _physicalView;

        /// <summary>
        /// Read and written under Key through Dirty. DirtyStateChanged is raised only when the
        /// value actually changes.
        /// </summary>
        private bool _dirty;
        /// <summary>
        /// Fixed at construction and exposed unchanged by Type.
        /// </summary>
        private readonly int _type;

        /// <summary>
        /// Settings which can be used by a program to gather data.
        /// </summary>
        private IAppViewSettingsChunk _dataSettings;

        /// <summary>
        /// Settings which which are used to tailor the data collection and update protocol.
        /// </summary>
        private IAppViewSettingsChunk _dataProcedureSettings;

        /// <summary>
        /// Unlike the other two chunks, this one can also be dropped back to null through
        /// ClearPresentationSettings.
        /// </summary>
        private IAppViewSettingsChunk _presentationSettings;
        /// <summary>
        /// Re-raises this object's own changes and those of its chunks. Its transaction state is
        /// kept matching the transaction manager by the setter and the two handlers below.
        /// </summary>
        private readonly TransactedEventsManager _events;
        private ITransactionManager _transactionManager;
        private bool _isRunning = false;

        /// <summary>
        /// Starts as a private object only until the constructor assigns TransactionManager. From
        /// then on it is the current manager's Key, so the lock object changes whenever the manager
        /// is replaced.
        /// </summary>
        protected object Key = new object();

        [Browsable(false)]
        public TransactedEventsManager Events
        {
            get { return _events; }
        }

        /// <summary>
        /// _events must exist before TransactionManager is assigned, because the setter reads
        /// _events.TransactionActive. No chunks exist yet, so nothing is passed down at this point.
        /// </summary>
        protected AppViewSettingsBase(int type)
        {
            _events = new TransactedEventsManager(this);
            TransactionManager = new TransactionManager();
            _type = type;
            Id = Guid.NewGuid();
        }

        public event EventHandler<EventArgs> DirtyStateChanged;

        /// <summary>
        /// Called only from the Dirty setter, and therefore while Key is held.
        /// </summary>
        private void OnDirtyStateChanged()
        {
            if(DirtyStateChanged != null)
            {
                DirtyStateChanged(this, new EventArgs());
            }
        }

        #region ITransactionable interface and related methods/properties
        [Browsable(false)]
        public ITransactionManager TransactionManager
        {
            get
            {
                lock (Key)
                {
                    return _transactionManager;
                }
            }
            set 
            {
                lock (Key)
                {
                    // Re-subscribes only for a different manager, or when none is set yet.
                    // Assigning the current non-null manager again skips this block but still
                    // passes the manager down to the chunks.
                    if (!ReferenceEquals(_transactionManager, value) || _transactionManager == null)
                    {
                        if (_transactionManager != null)
                        {
                            // Unhooks from the old manager so its transactions no longer start or
                            // end this object's event transactions.
                            _transactionManager.OnStartTransaction -= new EventHandler<EventArgs>(OnStartTransaction);
                            _transactionManager.OnEndTransaction -= new EventHandler<EventArgs>(OnEndTransaction);
                        }
                        // Null is replaced by a new manager, so after this setter
                        // _transactionManager is never null. It becomes null again only through
                        // Dispose.
                        _transactionManager = value ?? new TransactionManager();
                        Key = _transactionManager.Key;
                        // Aligns Events with the incoming manager. If that manager is
                        // mid-transaction, Events enters one; if Events was inside a transaction
                        // the new manager is not running, it is ended. Otherwise events would keep
                        // being held back, or would be released outside a transaction.
                        if (_transactionManager.TransactionActive && !_events.TransactionActive)
                        {
                            _events.StartTransaction();
                        }
                        else if (!_transactionManager.TransactionActive && _events.TransactionActive)
                        {
                            _events.EndTransaction();
                        }
                        _transactionManager.OnStartTransaction += new EventHandler<EventArgs>(OnStartTransaction);
                        _transactionManager.OnEndTransaction += new EventHandler<EventArgs>(OnEndTransaction);
                    }

                    // Every existing chunk gets the same manager, which also gives it the same
                    // lock key as this object.
                    if (_dataSettings != null)
                    {
                        _dataSettings.TransactionManager = _transactionManager;
                    }
                    if (_dataProcedureSettings != null)
                    {
                        _dataProcedureSettings.TransactionManager = _transactionManager;
                    }
                    if (_presentationSettings != null)
                    {
                        _presentationSettings.TransactionManager = _transactionManager;
                    }
                }
            }
        }

        /// <summary>
        /// These two handlers are the only link that keeps _events entering and leaving
        /// transactions together with the shared manager.
        /// </summary>
        void OnStartTransaction(object sender, EventArgs args)
        {
            _events.StartTransaction();
        }

        void OnEndTransaction(object sender, EventArgs args)
        {
            _events.EndTransaction();
        }
        #endregion

        #region Connection and disconnection methods for sub-objects
        /// <summary>
        /// Forwards a chunk's untransacted change to this object's own Events, so listeners on the
        /// settings object also see changes made inside any chunk.
        /// </summary>
        void subObject_ChangedUntransacted(object sender, SingleEventArgs e)
        {
            Events.Changed(e);
        }

        /// <summary>
        /// Used only by Dispose. It disposes all three chunks, not just detaching them.
        /// </summary>
        private void DisconnectFromSubObjects()
        {
            DisconnectFromDataSettings();
            DisconnectFromDataProcedureSettings();
            DisconnectFromPresentationSettings();
        }

        /// <summary>
        /// Order per chunk: unsubscribe, dispose, then clear its back-reference. Disposing a chunk
        /// also drops its manager and clears its own sub-objects.
        /// </summary>
        private void DisconnectFromDataSettings()
        {
            if (_dataSettings != null)
            {
                _dataSettings.Events.OnChangedUntransacted -= new EventHandler<SingleEventArgs>(subObject_ChangedUntransacted);
                _dataSettings.Dispose();
                _dataSettings.ViewSettings = null;
            }
        }

        private void DisconnectFromDataProcedureSettings()
        {
            if (_dataProcedureSettings != null)
            {
                _dataProcedureSettings.Events.OnChangedUntransacted -= new EventHandler<SingleEventArgs>(subObject_ChangedUntransacted);
                _dataProcedureSettings.Dispose();
                _dataProcedureSettings.ViewSettings = null;
            }
        }

        private void DisconnectFromPresentationSettings()
        {
            if (_presentationSettings != null)
            {
                _presentationSettings.Events.OnChangedUntransacted -= new EventHandler<SingleEventArgs>(subObject_ChangedUntransacted);
                _presentationSettings.Dispose();
                _presentationSettings.ViewSettings = null;
            }
        }

        /// <summary>
        /// Subscribes to the chunk's changes and gives it this object's manager and lock key.
        /// Setting ViewSettings to this cascades down to the chunk's sub-objects.
        /// </summary>
        private void ConnectToDataSettings()
        {
            if (_dataSettings != null)
            {
                _dataSettings.Events.OnChangedUntransacted += new EventHandler<SingleEventArgs>(subObject_ChangedUntransacted);
                _dataSettings.TransactionManager = _transactionManager;
                _dataSettings.ViewSettings = this;
            }
        }

        private void ConnectToDataProcedureSettings()
        {
            if (_dataProcedureSettings != null)
            {
                _dataProcedureSettings.Events.OnChangedUntransacted += new EventHandler<SingleEventArgs>(subObject_ChangedUntransacted);
                _dataProcedureSettings.TransactionManager = _transactionManager;
                _dataProcedureSettings.ViewSettings = this;
            }
        }

        private void ConnectToPresentationSettings()
        {
            if (_presentationSettings != null)
            {
                _presentationSettings.Events.OnChangedUntransacted += new EventHandler<SingleEventArgs>(subObject_ChangedUntransacted);
                _presentationSettings.TransactionManager = _transactionManager;
                _presentationSettings.ViewSettings = this;
            }
        } 
        #endregion

        #region IAppViewSettings interface and related methods/properties
        /// <summary>
        /// Gets the type of the view settings.
        /// </summary>
        [Browsable(false)]
        public int Type
        {
            get { return _type; }
        }
        /// <summary>
        /// Gets a boolean indicating if this settings object has a bound physical view.
        /// </summary>
        [Browsable(false)]
        public bool HasPhysicalView
        {
            get
            {
                lock (Key)
                {
                    return (_physicalView != null);
                }
            }
        }

        [Browsable(false)]
        public IAppView PhysicalView
        {
            // Read without taking Key, unlike HasPhysicalView.
            get 
            {
                return _physicalView;
            }
            set
            {
                lock (Key)
                {
                    // Raises a change only when a different view reference is assigned. The event
                    // arguments carry both the old and the new view, and the event is raised while
                    // Key is held.
                    if (!ReferenceEquals(_physicalView, value))
                    {
                        PhysicalViewChangedEventArgs args = new PhysicalViewChangedEventArgs
                        {
                            OldPhysicalView = _physicalView,
                            NewPhysicalView = value
                        };
                        _physicalView = value;
                        Events.Changed(args);
                    }
                }
            }
        }
 
        /// <summary>
        /// Gets a boolean indicating if this settings has Data Settings.
        /// </summary>
        [Browsable(false)]
        public bool HasDataSettings
        {
            get
            {
                lock (Key)
                {
                    return (_dataSettings != null);
                }
            }
        }

        /// <summary>
        /// Gets the settings chunk for data that relates to the run.
        /// </summary>
        [Browsable(false)]
        public IAppViewSettingsChunk DataSettings
        {
            get { return _dataSettings; }
            // Not locked. The previous chunk is unsubscribed, disposed and detached before the new
            // one is stored and connected. Assigning null simply empties the slot.
            protected set
            {
                DisconnectFromDataSettings();
                _dataSettings = value;
                ConnectToDataSettings();
            }
        }

        /// <summary>
        /// Gets a boolean indicating if this settings has Data Procedure Settings.
        /// </summary>
        [Browsable(false)]
        public bool HasDataProcedureSettings
        {
            get { return (_dataProcedureSettings != null); }
        }

        /// <summary>
        /// Gets the settings chunk for the data procedure.
        /// </summary>
        [Browsable(false)]
        public IAppViewSettingsChunk DataProcedureSettings
        {
            get { return _dataProcedureSettings; }
            // Same replace sequence as DataSettings: disconnect and dispose the old chunk, store
            // the new one, then connect it.
            protected set
            {
                DisconnectFromDataProcedureSettings();
                _dataProcedureSettings = value;
                ConnectToDataProcedureSettings();
            }
        }

        /// <summary>
        /// Gets a boolean indicating if this settings has Presentation Settings.
        /// </summary>
        [Browsable(false)]
        public bool HasPresentationSettings
        {
            get { return (_presentationSettings != null); }
        }

        /// <summary>
        /// Gets the settings chunk for Presentation-related settings.
        /// </summary>
        [Browsable(false)]
        public IAppViewSettingsChunk PresentationSettings
        {
            get
            {
                lock (Key)
                {
                    return _presentationSettings;
                }
            }
            // Same replace sequence as DataSettings, without taking Key.
            protected set
            {
                DisconnectFromPresentationSettings();
                _presentationSettings = value;
                ConnectToPresentationSettings();
            }
        }
        /// <summary>
        /// Gets or sets a boolean indicating if run is in progress (used for gating unsafe user actions)
        /// </summary>
        [Browsable(false)]
        public bool IsRunning
        {
            get 
            {
                lock (Key)
                {
                    return _isRunning;
                }
            }
            // The flag is stored and, when a view is bound, the whole view is refreshed while Key
            // is still held. RefreshView re-enters the same lock on this thread. With no view
            // bound, only the flag changes.
            set
            {
                lock (Key)
                {
                    _isRunning = value;
                    if (HasPhysicalView)
                    {
                        RefreshView();
                    }
                }
            }
        }
        /// <summary>
        /// Updates the associated settings with the settings in the associated view
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if an associated view is not available.</exception>
        [Browsable(false)]
        public void RefreshFromView()
        {
            // Pulls values from the view into the settings, the opposite direction to RefreshView.
            lock (Key)
            {
                // Callers should test HasPhysicalView first: without a bound view, this method
                // throws instead of doing nothing.
                if (!HasPhysicalView)
                {
                    throw new InvalidOperationException(utilResources.AppViewSettingsBase_RefreshFromView_Attempt_to_refresh_view_when_no_physical_view_exists);
                }
                _physicalView.RefreshSettings();
            }
        }
        /// <summary>
        /// Updates the view with the associated settings
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if an associated view is not available.</exception>
        [Browsable(false)]
        public void RefreshView()
        {
            // Pushes all settings into the bound view. Throws InvalidOperationException when no
            // view is bound.
            lock (Key)
            {
                if (!HasPhysicalView)
                {
                    throw new InvalidOperationException(utilResources.AppViewSettingsBase_RefreshFromView_Attempt_to_refresh_view_when_no_physical_view_exists);
                }
                _physicalView.RefreshFromSettings();
            }
        }
        /// <summary>
        /// Updates the specified chunk in the view with the associated settings
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if an associated view is not available.</exception>
        [Browsable(false)]
        public void RefreshView(AppViewSettingsChunkType typeIn)
        {
            // Same as RefreshView(), but asks the view to refresh only the given chunk type.
            lock (Key)
            {
                if (!HasPhysicalView)
                {
                    throw new InvalidOperationException(utilResources.AppViewSettingsBase_RefreshFromView_Attempt_to_refresh_view_when_no_physical_view_exists);
                }
                _physicalView.RefreshFromSettings(typeIn);
            }
        }

        /// <summary>
        /// Sets the Presentation Settings Chunk to the default. Kind of forces this object to create the chunk then clears it.
        /// </summary>
        public virtual void SetPresentationSettingsToDefault()
        {
            // The base version only takes and releases the lock. Derived classes override it to
            // build their default presentation chunk.
            lock (Key)
            {
                // nothing to do.
            }
        }

        /// <summary>
        /// Clears the Presentation Settings Chunk. Necessary in rare cases where you want the size of the settings to trim down.
        /// </summary>
        public virtual void ClearPresentationSettings()
        {
            // The chunk is disposed and detached before the field is cleared. Afterwards
            // HasPresentationSettings is false until a derived class assigns a new chunk.
            lock (Key)
            {
                DisconnectFromPresentationSettings();
                _presentationSettings = null;
            }
        }
        #endregion

        #region IVeryFastSerializable interface
        public abstract void FastWrite(BinaryWriter writer, object o);
        public abstract bool FastRead(BinaryReader reader, IFastSerializationLog log, object o);
        #endregion

        /// <summary>
        /// Default hooks for id maintenance. All of them do nothing, and UsingVariable and
        /// HandlesResultsZones report false unless a derived class overrides them.
        /// </summary>
        public virtual void ReplaceVariable(Guid oldVariableId, Guid newVariableId) { }
        public virtual void RemoveVariable(Guid variableId) { }
        public virtual void RemoveVariables(List<Guid> variableIds) { }
        public virtual bool UsingVariable(Guid variableId) { return false; }
        [Browsable(false)]
        public virtual bool HandlesResultsZones {
            get { 
                return false; 
            } 
        }
        public virtual void AdjustZoneIds(List<Guid> oldZoneIds, List<Guid> newZoneIds, bool refreshPhysicalView = true) { }
        public virtual void AdjustFileIds(List<Guid> oldFileIds, List<Guid> newFileIds) { }

        #region IDirty interface
        /// <summary>
        /// Assigned a new Guid at construction. After that it changes only through MakeNewId.
        /// </summary>
        public Guid Id { get; private set; }

        public void MakeNewId()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// These three are plain stored values. Nothing in this class reads them.
        /// </summary>
        public bool IsTemporary { get; set; }
        public Guid AssociatedViewId { get; set; }
        public int AssociatedViewOffset { get; set; }
        [Browsable(false)]
        public bool Dirty
        {
            get
            {
                lock (Key)
                {
                    return _dirty;
                }
            }
            set
            {
                lock (Key)
                {
                    // Compares before assigning so the event fires only on a transition. For
                    // example, false to true raises DirtyStateChanged, while true to true does
                    // not.
                    bool dirtyStateChanged = (value != _dirty);
                    _dirty = value;
                    if (dirtyStateChanged)
                    {
                        OnDirtyStateChanged();
                    }
                }
            }
        }
        #endregion

        #region ITransactionManager Members
        /// <summary>
        /// These calls go straight to the manager shared with the chunks. They must not be used
        /// after Dispose, which sets the manager to null.
        /// </summary>
        public int StartTransaction()
        {
            return _transactionManager.StartTransaction();
        }
        public int StartTransaction(bool exceptionOnTimeout, int milliSeconds)
        {
            return _transactionManager.StartTransaction(exceptionOnTimeout, milliSeconds);
        }
        public int EndTransaction()
        {
            return _transactionManager.EndTransaction();
        }
        #endregion

        #region IDisposable interface methods

        /// <summary>
        /// Disposes managed state and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check makes a second Dispose a no-op. Chunks are disconnected and
                // disposed only on the first call, after the manager's handlers are removed.
                if (_transactionManager != null)
                {
                    _transactionManager.OnStartTransaction -= new EventHandler<EventArgs>(OnStartTransaction);
                    _transactionManager.OnEndTransaction -= new EventHandler<EventArgs>(OnEndTransaction);
                    _transactionManager = null;
                    DisconnectFromSubObjects();
                }
            }
        }
        #endregion
    }
}
