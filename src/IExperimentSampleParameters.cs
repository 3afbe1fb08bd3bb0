/*
 * Exposes whether an experiment has a sample, its parameters and a change monitor.
 */
using System.Collections.Generic;

namespace CalroVex.Utils
{
    public interface IExperimentSampleParameters
    {
        bool HasSample { get; }
        List<IParameterInformation> SampleParameters { get; }
        IParametersChange GetSampleMonitor();
    }
}
