/*
 * Lists a view's displayed variable ids and swaps them for equivalents, or equivalent-unit ones,
 * from an available list.
 */
using System;
using System.Collections.Generic;

namespace CalroVex.Utils
{

    public interface IAppViewVariableDataProcedureSettings
    {
        List<Guid> DisplayedVariables { get; }
        void ReplaceVariablesWithEquivalents(List<Guid> availableVariables);
        void ReplaceVariablesWithEquivalentUnits(List<Guid> availableVariables);
    }

}
