/*
 * Settings chunk tracking the zone ids a view shows: add, remove, test, read by index, remap old
 * ids to new, and report whether several zones are allowed.
 */
using System;
using System.Collections.Generic;

namespace CalroVex.Utils
{

    public interface IAppViewZoneSettings : IAppViewSettingsChunk
    {
        bool ContainsZone(Guid zoneId);
        bool SupportsMultipleZones { get; }
        int ZoneCount { get; }
        void AddZone(Guid zoneId);
        void RemoveZone(Guid zoneId);
        void RemoveAllZones();
        Guid GetZone(int index);
        List<Guid> ZoneIds { get; }
        void AdjustZoneIds(List<Guid> oldZoneIds, List<Guid> newZoneIds);
    }

}
