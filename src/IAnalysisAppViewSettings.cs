/*
 * View settings that hold a list of model ids and can clear their analyses.
 */
using System.Collections.Generic;

namespace CalroVex.Utils
{
    public interface IAnalysisAppViewSettings
    {
        List<System.Guid> ModelIds { get; }
        void ClearAnalyses();
    }
}
