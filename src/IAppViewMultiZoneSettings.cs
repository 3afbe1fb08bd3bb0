/*
 * Zone settings that can add or remove several zones by id at once.
 */
using System;
using System.Collections.Generic;

namespace CalroVex.Utils
{

    public interface IAppViewMultiZoneSettings : IAppViewZoneSettings
    {
        void AddZones(List<Guid> zoneIds);
        void RemoveZones(List<Guid> zoneIds);
    }

}
