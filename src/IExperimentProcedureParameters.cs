/*
 * Exposes whether an experiment has a procedure, its parameters, and a change monitor.
 */
using System.Collections.Generic;

namespace CalroVex.Utils
{
    public interface IExperimentProcedureParameters
    {
        bool HasProcedure { get; }
        List<IParameterInformation> ProcedureParameters { get; }
        IParametersChange GetProcedureMonitor();
    }
}
