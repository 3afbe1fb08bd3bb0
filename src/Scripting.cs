/*
 * Scripting contracts: a helper that moves values between WPF controls or panels and data; a
 * script document manager with licensing, visibility and save flags plus operations to open, save,
 * close and load files; and an instrument that scripts drive to load and run procedures, pause at
 * the end and continue.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;

#endregion

namespace CalroVex.Utils
{
    public interface IScalarFormControlHelper
    {
        void DataToControl(FrameworkElement control);

        bool ControlToData(FrameworkElement control);

        string InitializeControl(FrameworkElement control, string errorMessage, bool changingUnits);

        string GetToolTip(FrameworkElement control);

        /// <summary>
        /// Panel here is the WPF System.Windows.Controls.Panel, not the WinForms Panel used in
        /// Options.
        /// </summary>
        string InitializeForm(Panel form, string errorMessage, bool changingUnits);
    }

    /// <summary>
    /// Extends IDocumentManager. Its WindowManager property exposes the IWindowManager that
    /// displays, closes and finds document windows.
    /// </summary>
    public interface IScriptDocumentManager : IDocumentManager
    {
        bool ShowPython
        {
            get;
        }

        bool ShowArchives
        {
            get;
        }

        bool DisableUI
        {
            get;
        }

        bool CanRun
        {
            get;
        }

        void ShowNotLicensed();

        bool ShowDevTools
        {
            get;
            set;
        }

        bool SaveOnStart
        {
            get;
            set;
        }

        void AddScriptDocument(IAppDoc scriptDocument);

        void CloseFile();

        bool CloseAllFiles();

        void CloseSelectedFiles();

        void SaveFile();

        void SaveAsFile();

        void SaveAll();

        IAppDoc SelectedScript
        {
            get;
        }

        void OpenBlocklyFile();

        void OpenExampleFile();

        void OpenPythonFile();

        /// <summary>
        /// CanLoadFile, IsScriptFileName and LoadScriptFile all take a file name, and
        /// LoadScriptFile returns an IAppDoc.
        /// </summary>
        bool CanLoadFile(string scriptFileName);

        bool IsScriptFileName(string scriptFileName);

        IAppDoc LoadScriptFile(string scriptFileName);

        bool CanOpenScriptLocation();

        void OpenScriptLocation();

        IWindowManager WindowManager
        {
            get;
        }
    }

    public interface IScriptableInstrument
    {
        void NewExperiment();

        bool LoadProcedureFile(string procedureFileName);

        bool RunAndPauseAtEnd();

        void InsertStep(string stepName, object parameters);

        bool Paused
        {
            get;
        }

        void ContinueFromPause();

        void SetSampleInformation(string name, string operatorsName, string notes, string project);

        /// <summary>
        /// Sample and reference numbers are int, while size and masses are double.
        /// </summary>
        void SetSamplePanInformation(int sample_number, double sample_size, double sample_mass, int ref_number, double ref_mass);
    }
}
