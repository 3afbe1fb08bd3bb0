/*
 * Macro contracts: a step-kind enum; steps that report their kind, display text and Guid and can
 * edit and execute themselves; an editor holding a list of steps and a selected step; and a
 * manager that consumes commands, switches capture and execute modes and runs flow-control
 * commands. Steps reach an editor either as text or as IMacroStep objects, and the manager exposes
 * its editor through MacroEdit.
 */
#region Using directives

using System;
using System.Collections.Generic;

#endregion

namespace CalroVex.Utils
{
    #region Enumerations

    /// <summary>
    /// Null is 0, the value of an unset field, and the values follow declaration order up to Form
    /// at 12.
    /// </summary>
    public enum MacroStepType
    {
        Null,
        MenuCmd,
        MenuParamCmd,
        AnalysisModel,
        FlowControl,
        MacroFileRef,
        PythonScript,
        PythonFileRef,
        ISEScript,
        IseScriptFileRef,
        ResultsHandler,
        ResultsManager,
        Form
    }

    #endregion

    public interface IMacroEdit
    {
        bool AddStep(string stepStr);

        bool AddStep(IMacroStep step);

        List<IMacroStep> Steps
        {
            get;
        }

        IMacroStep SelectedStep
        {
            get;
        }

        bool Sleep(int sleepTime);
    }

    public interface IMacroManager : ICmdConsumer
    {
        bool HandleCmd(string cmd, string parameter);

        void EndCmd(string cmd, bool handled);

        bool Enabled
        {
            get;
            set;
        }

        bool IsCapture
        {
            get;
            set;
        }

        bool IsExecute
        {
            get;
            set;
        }

        void Foo();

        void Bar();

        bool Sleep(int sleepTime);

        IMacroEdit MacroEdit
        {
            get;
            set;
        }

        void RegisterCmd(string cmd);

        void DeregisterCmd(string cmd);

        bool IsRegistered(string cmd);

        bool DoControlCommand(FlowControlCommand cmd);
    }

    public interface IMacroStep
    {
        string DisplayString
        {
            get;
        }

        MacroStepType StepType
        {
            get;
        }

        /// <summary>
        /// ID is get-only, so a step's Guid cannot be reassigned through this interface.
        /// </summary>
        Guid ID
        {
            get;
        }

        bool CanEdit
        {
            get;
        }

        bool Edit();

        bool Execute();
    }
}
