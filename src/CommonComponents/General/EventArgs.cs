using System;
using System.Collections.Generic;

namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// Event types that are broadcast to every listener.
    /// </summary>
    public enum BroadcastActions
    {
        PhysicalViewChanged = 1
    }

    /// <summary>
    /// One change, identified by its event type.
    /// </summary>
    public class SingleEventArgs : EventArgs
    {
        public SingleEventArgs(int eventType)
        {
            EventType = eventType;
        }

        public int EventType { get; private set; }
    }

    /// <summary>
    /// The changes gathered while a transaction was active, in the order they were raised.
    /// </summary>
    public class MultipleEventArgs : EventArgs
    {
        private readonly List<SingleEventArgs> _events;

        public MultipleEventArgs(List<SingleEventArgs> events)
        {
            _events = events;
        }

        public int Count
        {
            get { return _events.Count; }
        }

        public SingleEventArgs this[int index]
        {
            get { return _events[index]; }
        }
    }

    public class DocumentEventArgs : EventArgs
    {
    }

    public class ClosedViewEventArgs : EventArgs
    {
    }
}
