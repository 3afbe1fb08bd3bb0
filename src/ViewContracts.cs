using System;
using System.ComponentModel;

namespace CalroVex.Utils
{
    /// <summary>
    /// A view that can be printed.
    /// </summary>
    public interface IPrintableView
    {
    }

    /// <summary>
    /// The three chunks of a view's settings.
    /// </summary>
    public enum AppViewSettingsChunkType
    {
        Data,
        DataProcedure,
        Presentation
    }

    /// <summary>
    /// The part of the view settings that a change concerns.
    /// </summary>
    public class AppViewSettingsPart
    {
    }

    /// <summary>
    /// A saved snapshot of view settings.
    /// </summary>
    public class AppViewSettingsSave
    {
    }

    /// <summary>
    /// Reports parameter changes by name until disposed.
    /// </summary>
    public interface IParametersChange : INotifyPropertyChanged, IDisposable
    {
    }

    public class SelectedObjectEventArgs : EventArgs
    {
    }
}
