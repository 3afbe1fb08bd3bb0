/*
 * ScalarPool forwards StartTransaction and EndTransaction to its TransactionManager, whose
 * outermost start and end events move the TransactedEventsManager's depth. As a result, changes
 * raised through Events during a transaction reach OnChanged as one batch when the outermost
 * transaction ends.
 */
using System;

namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// The pool of scalar values; its changes are raised through Events, batched by its
    /// transactions.
    /// </summary>
    public class ScalarPool : ITransactionable
    {
        private readonly TransactionManager _transactionManager = new TransactionManager();
        private readonly TransactedEventsManager _events;

        public ScalarPool()
        {
            _events = new TransactedEventsManager(this);
            // The manager fires these events only at the outermost start and end, so _events never
            // nests deeper than one.
            _transactionManager.OnStartTransaction += (sender, e) => _events.StartTransaction();
            _transactionManager.OnEndTransaction += (sender, e) => _events.EndTransaction();
        }

        public TransactedEventsManager Events
        {
            get { return _events; }
        }

        public int StartTransaction()
        {
            return _transactionManager.StartTransaction();
        }

        /// <summary>
        /// On a timeout without an exception this returns 0 and starts nothing, so no matching
        /// EndTransaction is due.
        /// </summary>
        public int StartTransaction(bool exceptionOnTimeout, int milliSeconds)
        {
            return _transactionManager.StartTransaction(exceptionOnTimeout, milliSeconds);
        }

        public int EndTransaction()
        {
            return _transactionManager.EndTransaction();
        }
    }

    /// <summary>
    /// Raised when the value of the scalar ScalarId changes.
    /// </summary>
    public class ScalarChangedEventArgs : SingleEventArgs
    {
        public static int ScalarChangedEventType = 200;

        public ScalarChangedEventArgs(Guid scalarId)
            : base(ScalarChangedEventType)
        {
            ScalarId = scalarId;
        }

        public Guid ScalarId { get; private set; }
    }
}
