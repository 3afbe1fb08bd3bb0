/*
 * Default graph axes: a count, plus adding or clearing variable ids per axis index.
 */
using System;

namespace CalroVex.Utils
{
    public interface IGraphAxisDefaultsCollection
    {
        int Count { get; }
        void AddVariable(int axisIndex, Guid variableId);
        void ClearVariables(int axisIndex);
    }
}
