/*
 * A settings chunk that can own child chunks. Children added with AddSubObject have their
 * untransacted changes re-raised through this chunk's Events. They also take this chunk's
 * transaction manager, and with it the manager's Key as their lock. TransactionManager and
 * ViewSettings assignments cascade down the whole tree. Dispose unhooks from the manager and
 * detaches every child, which then falls back to a new manager of its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.PublicInterfaces;

namespace CalroVex.Utils
{
    /// <summary>
    /// Abstract definition for an <see cref="IAppViewSettingsChunk"/> physical view.
    /// </summary>
    public abstract class AppViewSettingsChunkBase : IAppViewSettingsChunk, IVeryFastSerializable, ITransactionable, IDisposable
    {
        private readonly TransactedEventsManager _events;
        private ITransactionManager _transactionManager;
        private IAppViewSettings _viewSettings;
        /// <summary>
        /// Kept in the order children were added. ClearSubObjects empties it from the end.
        /// </summary>
        private readonly List<AppViewSettingsChunkBase> _subObjects = new List<AppViewSettingsChunkBase>();

        protected object Key = new object();

        public TransactedEventsManager Events
        {
            get { return _events; }
        }

        public IAppViewSettings ViewSettings
        {
            get { return _viewSettings; }
            set
            {
                // Recurses, so every descendant, not only direct children, points at the same
                // settings object.
                _viewSettings = value;
                // make sure it is set in the subobjects as well
                foreach (AppViewSettingsChunkBase obj in _subObjects)
                {
                    obj.ViewSettings = value;
                }
            }
        }

        protected AppViewSettingsChunkBase()
        {
            // _events must be created before TransactionManager is assigned, because its setter
            // reads _events.TransactionActive.
            _events = new TransactedEventsManager(this);
            TransactionManager = new TransactionManager();
        }

        #region ITransactionable interface and related methods/properties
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
                    // Same rules as the settings base: null becomes a new manager, Events is
                    // aligned with the manager's transaction state, and Key becomes the manager's
                    // Key.
                    if (!ReferenceEquals(_transactionManager, value) || _transactionManager == null)
                    {
                        if (_transactionManager != null)
                        {
                            _transactionManager.OnStartTransaction -= new EventHandler<EventArgs>(OnStartTransaction);
                            _transactionManager.OnEndTransaction -= new EventHandler<EventArgs>(OnEndTransaction);
                        }
                        _transactionManager = value ?? new TransactionManager();
                        Key = _transactionManager.Key;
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

                    // Runs even when the manager is unchanged, so every child keeps sharing this
                    // manager.
                    foreach (AppViewSettingsChunkBase item in _subObjects)
                    {
                        item.TransactionManager = _transactionManager;
                    }
                }
            }
        }
        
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
        void subObject_ChangedUntransacted(object sender, SingleEventArgs e)
        {
            Events.Changed(e);
        }

        protected void ClearSubObjects()
        {
            // Always takes the last element. With three children, they are disconnected and
            // removed at indices 2, 1, then 0.
            while (_subObjects.Count > 0)
            {
                DisconnectFromSubObject(_subObjects[_subObjects.Count - 1]);
                // remember this calls remove at, moving the index down for the previous object
                _subObjects.RemoveAt(_subObjects.Count - 1);
            }
        }

        protected void AddSubObject(AppViewSettingsChunkBase subObject)
        {
            // A null child is checked before anything is subscribed or stored.
            CheckParameter.ForNull(subObject, "subObject");
            ConnectToSubObject(subObject);
            _subObjects.Add(subObject);
        }

        private void ConnectToSubObject(AppViewSettingsChunkBase subObject)
        {
            subObject.Events.OnChangedUntransacted += new EventHandler<SingleEventArgs>(subObject_ChangedUntransacted);
            // The child shares the manager and lock key. Its ViewSettings is not set here; it
            // receives one only when ViewSettings is next assigned on this chunk.
            subObject.TransactionManager = _transactionManager;
        }

        private void DisconnectFromSubObject(AppViewSettingsChunkBase subObject)
        {
            if (subObject != null)
            {
                subObject.Events.OnChangedUntransacted -= new EventHandler<SingleEventArgs>(subObject_ChangedUntransacted);
                // Assigning null makes the child's setter create a new manager for it, so a
                // detached child is no longer tied to this chunk's transactions.
                subObject.TransactionManager = null;
            }
        }
        #endregion
        #region ITransactionManager Members
        /// <summary>
        /// Delegates to the shared manager. It must not be called after Dispose, which sets the
        /// manager to null.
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

        #region IVeryFastSerializable interface
        public abstract void FastWrite(BinaryWriter writer, object o);
        public abstract bool FastRead(BinaryReader reader, IFastSerializationLog log, object o);
        #endregion

        #region IDisposable interface methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A second Dispose does nothing. Children are detached from events and the
                // manager, but are not disposed themselves.
                if (_transactionManager != null)
                {
                    _transactionManager.OnStartTransaction -= new EventHandler<EventArgs>(OnStartTransaction);
                    _transactionManager.OnEndTransaction -= new EventHandler<EventArgs>(OnEndTransaction);
                    _transactionManager = null;
                    ClearSubObjects();
                }
            }
        }
        #endregion
    }
}
