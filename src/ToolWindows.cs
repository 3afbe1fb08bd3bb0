/*
 * Tool-window and timer contracts: a host checks, toggles, shows and hides tool windows by string
 * key, and providers claim keys and create IDockCntrl windows. A window manager displays, finds
 * and closes document windows, and a XAML helper attaches, frees, freezes and thaws XAML controls
 * per document tab.
 */
#region Using directives

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace CalroVex.Utils
{
    public delegate void OnTimeExpired();

    public interface ISupportUnitPrefOverrides
    {
        List<ConverterOverride> GetUnitsPrefOverride();
    }

    public interface ITimerDisplayController
    {
        /// <summary>
        /// OnTimeExpired takes no arguments and returns nothing, so a handler learns only that the
        /// time ran out.
        /// </summary>
        void StartManualTimer(int duration, OnTimeExpired notifyTimeExpired);

        void ResetDuration(int newDuration);

        void AbortTimer();
    }

    public interface IToolCntrl
    {
        void SaveLayout();

        void LoadLayout();

        void Tick();
    }

    public interface IToolWindowHost
    {
        bool ToolWindowPresent([Localizable(false)] string key);

        void ToggleToolWindowViewState([Localizable(false)] string key);

        void ShowToolWindow(string key);

        void HideToolWindow([Localizable(false)] string key);
    }

    public interface IToolWindowProvider
    {
        bool HandlesToolWindow(string key);

        bool ShouldRestoreToolWindow(string key);

        IDockCntrl CreateToolWindow(string key);

        bool CanCloseToolWindow(IDockCntrl control);
    }

    public interface IWindowManager
    {
        void DisplayDocumentWindow(IAppDoc document);

        IAppDocWindow CloseDocumentWindow(IAppDoc document);

        IAppDocWindow FindDocumentWindow(IAppDoc document);
    }

    public interface IXAMLSupportApp
    {
        /// <summary>
        /// XAML controls are keyed by the WinForms Control of a document tab and held as object.
        /// </summary>
        object GetXAMLControl(Control docTab);

        void SetXAMLControl(Control docTab, object xamlControl);

        void FreezeAllXAMLControls();

        void ThawAllXAMLControls();

        object XAMLControlIfContains(Control docTab);

        void XAMLControlAvailable(Control docTab);

        object XAMLFreeControl(Control docTab);
    }
}
