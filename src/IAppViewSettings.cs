/*
 * Describes the saved settings behind one view, split into optional data, data-procedure and
 * presentation chunks, each with a Has flag beside it. The settings can be tied to a live
 * IAppView, and RefreshFromView and RefreshView move state between the two, either wholly or for
 * one chunk type. They also track dirtiness with a change event, take part in transactions and
 * serialization, and update the variable, zone and file ids they reference when those ids are
 * replaced or removed.
 */
using System;
using System.Collections.Generic;

using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;

namespace CalroVex.Utils
{
    public interface IAppViewSettings : IDirty, IVeryFastSerializable, ITransactionable, IDisposable
    {
        int Type { get; }

        bool HasPhysicalView { get; }
        IAppView PhysicalView { get; set; }

        bool HasDataSettings { get; }
        IAppViewSettingsChunk DataSettings { get; }

        bool HasDataProcedureSettings { get; }
        IAppViewSettingsChunk DataProcedureSettings { get; }

        bool HasPresentationSettings { get; }
        IAppViewSettingsChunk PresentationSettings { get; }

        // Is the document being run?
        bool IsRunning { get; set; }

        void RefreshFromView();

        void RefreshView();
        void RefreshView(AppViewSettingsChunkType type);

        void SetPresentationSettingsToDefault();
        void ClearPresentationSettings();

        event EventHandler<System.EventArgs> DirtyStateChanged;

        ITransactionManager TransactionManager { get; set; }
        TransactedEventsManager Events { get; }

        void ReplaceVariable(Guid oldVariableId, Guid newVariableId);

        void RemoveVariable(Guid variableId);
        void RemoveVariables(List<Guid> variableIds);

        bool UsingVariable(Guid variableId);

        bool HandlesResultsZones { get; }
        void AdjustZoneIds(List<Guid> oldZoneIds, List<Guid> newZoneIds, bool refreshPhysicalView = true);

        void AdjustFileIds(List<Guid> oldFileIds, List<Guid> newFileIds);

        Guid Id { get; }
    }
}
