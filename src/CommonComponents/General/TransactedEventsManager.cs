/*
 * Changed always hands a change to OnChangedUntransacted first, then queues it while the depth is
 * above zero or raises it alone to OnChanged. EndTransaction raises the queue once the depth falls
 * back to zero. Example: Start, Changed(a), Changed(b), End gives two untransacted calls and one
 * OnChanged call whose args have Count 2.
 */
using System;
using System.Collections.Generic;

namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// Raises an owner's changes. OnChangedUntransacted gets each change at once; OnChanged gets
    /// it at once outside a transaction, and all the changes of a transaction in one call when the
    /// outermost transaction ends.
    /// </summary>
    public class TransactedEventsManager
    {
        private readonly object _owner;
        private List<SingleEventArgs> _pending = new List<SingleEventArgs>();
        private int _depth;

        public event EventHandler<SingleEventArgs> OnChangedUntransacted;
        public event EventHandler<MultipleEventArgs> OnChanged;

        public TransactedEventsManager(object owner)
        {
            _owner = owner;
        }

        public bool TransactionActive
        {
            get { return _depth > 0; }
        }

        public void StartTransaction()
        {
            _depth++;
        }

        public void EndTransaction()
        {
            // An End without a matching Start throws rather than letting the depth go negative.
            if (_depth == 0)
            {
                throw new InvalidOperationException();
            }
            if (--_depth == 0 && _pending.Count > 0)
            {
                // A new list is swapped in before raising, so later changes are never added to the
                // batch handed to handlers.
                List<SingleEventArgs> changes = _pending;
                _pending = new List<SingleEventArgs>();
                RaiseChanged(changes);
            }
        }

        public void Changed(SingleEventArgs e)
        {
            if (OnChangedUntransacted != null)
            {
                OnChangedUntransacted(_owner, e);
            }
            if (TransactionActive)
            {
                _pending.Add(e);
            }
            else
            {
                RaiseChanged(new List<SingleEventArgs> { e });
            }
        }

        private void RaiseChanged(List<SingleEventArgs> changes)
        {
            if (OnChanged != null)
            {
                OnChanged(_owner, new MultipleEventArgs(changes));
            }
        }
    }
}
