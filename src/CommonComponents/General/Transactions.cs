using System;
using System.Threading;

namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// An object whose changes can be grouped in a transaction.
    /// </summary>
    public interface ITransactionable
    {
        int StartTransaction();
        int StartTransaction(bool exceptionOnTimeout, int milliSeconds);
        int EndTransaction();
    }

    /// <summary>
    /// Holds the lock (Key) and nesting of the transactions shared by several objects.
    /// </summary>
    public interface ITransactionManager : ITransactionable
    {
        object Key { get; }
        bool TransactionActive { get; }
        event EventHandler<EventArgs> OnStartTransaction;
        event EventHandler<EventArgs> OnEndTransaction;
    }

    /// <summary>
    /// Transactions hold Key from their start to their end and nest on one thread. The events fire
    /// at the outermost start and end only; the methods return the nesting depth.
    /// </summary>
    public class TransactionManager : ITransactionManager
    {
        private readonly object _key = new object();
        private int _depth;

        public event EventHandler<EventArgs> OnStartTransaction;
        public event EventHandler<EventArgs> OnEndTransaction;

        public object Key
        {
            get { return _key; }
        }

        public bool TransactionActive
        {
            get { return _depth > 0; }
        }

        public int StartTransaction()
        {
            return StartTransaction(true, Timeout.Infinite);
        }

        /// <summary>
        /// Returns 0 when Key could not be had in time and no exception was asked for.
        /// </summary>
        public int StartTransaction(bool exceptionOnTimeout, int milliSeconds)
        {
            if (!Monitor.TryEnter(_key, milliSeconds))
            {
                if (exceptionOnTimeout)
                {
                    throw new TimeoutException();
                }
                return 0;
            }
            _depth++;
            if (_depth == 1 && OnStartTransaction != null)
            {
                OnStartTransaction(this, EventArgs.Empty);
            }
            return _depth;
        }

        public int EndTransaction()
        {
            if (_depth == 0)
            {
                throw new InvalidOperationException();
            }
            int depth = --_depth;
            try
            {
                if (depth == 0 && OnEndTransaction != null)
                {
                    OnEndTransaction(this, EventArgs.Empty);
                }
            }
            finally
            {
                Monitor.Exit(_key);
            }
            return depth;
        }
    }

    /// <summary>
    /// using (Transaction.On(x)) { ... } runs the block inside a transaction of x.
    /// </summary>
    public sealed class Transaction : IDisposable
    {
        private ITransactionable _target;

        private Transaction(ITransactionable target)
        {
            _target = target;
            _target.StartTransaction();
        }

        public static Transaction On(ITransactionable target)
        {
            CheckParameter.ForNull(target, "target");
            return new Transaction(target);
        }

        public void Dispose()
        {
            if (_target != null)
            {
                _target.EndTransaction();
                _target = null;
            }
        }
    }
}
