/*
 * Exposes an experiment's geometry title, type label and parameters, whether geometry exists, and
 * a monitor for geometry parameter changes.
 */
using System.Collections.Generic;

namespace CalroVex.Utils
{
    public interface IExperimentGeometryParameters
    {
        bool HasGeometry { get; }
        string GeometryTitle { get; }
        string GeometryTypeLabel { get; }
        List<IParameterInformation> GeometryParameters { get; }
        IParametersChange GetGeometryMonitor();
    }
}
