/*
 * Parameter-listing contracts: a legacy-experiment source and a simple run-tab source each expose
 * a visible list and a full list of IParameterInformation, plus a change monitor. Each parameter
 * carries a name, value, Guid, resource id, and section and visibility flags.
 */
#region Using directives

using System;
using System.Collections.Generic;

#endregion

namespace CalroVex.Utils
{
    #region Enumerations

    /// <summary>
    /// Box1Value through SignField take the values 0 to 5 in order.
    /// </summary>
    public enum ThermalStepParameters
    {
        Box1Value,
        Box2Value,
        Box3Value,
        OnOffField,
        SignalField,
        SignField
    }

    #endregion

    public interface ILegacyExperimentParameters
    {
        List<IParameterInformation> LegacyExperimentVisibleParameters
        {
            get;
        }

        List<IParameterInformation> LegacyExperimentAllParameters
        {
            get;
        }

        IParametersChange GetLegacyExperimentMonitor();
    }

    public interface ISimpleRunTabParameters
    {
        List<IParameterInformation> VisibleParameters
        {
            get;
        }

        List<IParameterInformation> AllParameters
        {
            get;
        }

        IParametersChange GetParameterMonitor();
    }

    public interface IParameterInformation
    {
        string Name
        {
            get;
        }

        /// <summary>
        /// Name and Value are read-only here, while Id, ResourceId, IsSection and IsVisible can be
        /// set through the interface.
        /// </summary>
        string Value
        {
            get;
        }

        Guid Id
        {
            get;
            set;
        }

        string ResourceId
        {
            get;
            set;
        }

        bool IsSection
        {
            get;
            set;
        }

        bool IsVisible
        {
            get;
            set;
        }
    }
}
