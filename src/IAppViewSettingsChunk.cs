/*
 * One section of a view's settings, serialized and transacted on its own and linked back through
 * ViewSettings to the settings it belongs to.
 */
using System;

using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;

namespace CalroVex.Utils
{
    public interface IAppViewSettingsChunk : IVeryFastSerializable, ITransactionable, IDisposable
    {
        ITransactionManager TransactionManager { get; set; }
        TransactedEventsManager Events { get; }

        IAppViewSettings ViewSettings { get; set; }
    }
}
