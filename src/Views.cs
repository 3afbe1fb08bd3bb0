/*
 * View contracts: navigation panes that can be owner-drawn; a point-image display; a properties
 * tool window bound to a document and to a view that raises selection and property events; and
 * hooks for quick plots, selection, text export, thumbnails and preference updates. Documents own
 * lists of view settings and physical views.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CalroVex.Utils
{
    public interface INavigationProvider
    {
        bool ShouldShowContext(string contextKey);

        bool IsPaneOwnerDrawn(string contextKey);

        /// <summary>
        /// Returns the pane as object plus two out values, addedByOwner and toolStrip, which every
        /// implementation must assign before returning normally.
        /// </summary>
        object GetOwnerDrawnPane(object container, string contextKey, out bool addedByOwner, out object toolStrip);
    }

    public interface IPointImageDisplayControl
    {
        int Brightness
        {
            get;
            set;
        }

        int Contrast
        {
            get;
            set;
        }

        IAppDoc ActiveDocument
        {
            get;
            set;
        }

        void ShowImage(Image image, int pointNumber);

        void ShowInformationText(string text);
    }

    public interface IPropertiesEdit
    {
        string ObjectName
        {
            get;
        }
    }

    public interface IPropertiesToolWindow
    {
        IAppDoc ActiveDocument
        {
            get;
            set;
        }

        IPropertiesView CurrentView
        {
            get;
        }

        /// <summary>
        /// CurrentView is get-only; the view is supplied through AttachView.
        /// </summary>
        void AttachView(IPropertiesView view);

        PropertyGrid PropertyGrid
        {
            get;
        }

        void ShowSelectedObjects();

        void ShowAvailableObjects();
    }

    public interface IPropertiesView
    {
        object[] GetSelectedObjects();

        object[] GetAvailableObjects();

        void SelectObject(object objectToSelect);

        void OpenSettingsFile();

        void SaveSettingsFile();

        void ResetToDefaults();

        void ResetCurrentObjectToDefaults();

        /// <summary>
        /// SelectedObjectChanged carries SelectedObjectEventArgs, while the other two events use
        /// plain EventArgs.
        /// </summary>
        event EventHandler<SelectedObjectEventArgs> SelectedObjectChanged;

        event EventHandler AvailableObjectsChanged;

        event EventHandler PropertiesChanged;
    }

    public interface IQuickPlot
    {
        /// <summary>
        /// Text and PlotData are write-only, so callers cannot read them back through this
        /// interface. ImageGuidText is read-only and ImageGuid is read/write.
        /// </summary>
        string Text
        {
            set;
        }

        string PlotData
        {
            set;
        }

        string ImageGuidText
        {
            get;
        }

        Guid ImageGuid
        {
            get;
            set;
        }
    }

    public interface ISelectableView
    {
        /// <summary>
        /// Selection is a non-generic ArrayList, so items come back as object and need casting.
        /// </summary>
        ArrayList Selection
        {
            get;
            set;
        }

        void ClearSelection();
    }

    public interface ITextExportSupport
    {
        Guid ZoneId
        {
            get;
        }
    }

    public interface IThumbnail
    {
        string ThumbnailString
        {
            get;
        }
    }

    public interface IViewPreferences
    {
        void UpdatePreferences();
    }

    public interface IViewSelectionText
    {
        string SelectionText
        {
            get;
        }

        event EventHandler SelectionTextChanged;
    }

    public interface IViewableDoc
    {
        /// <summary>
        /// Views and HiddenViews hold IAppViewSettings, while PhysicalViews holds IAppView.
        /// </summary>
        List<IAppViewSettings> Views
        {
            get;
        }

        List<IAppViewSettings> HiddenViews
        {
            get;
        }

        List<IAppView> PhysicalViews
        {
            get;
        }

        void CreateDefaultViews();

        /// <summary>
        /// View types are plain ints here and in FindFirstView and GetViewsOfType, not an enum.
        /// </summary>
        List<int> AllowedNewViewTypes();

        /// <summary>
        /// Each Remove method has a matching Can query that takes the same argument.
        /// </summary>
        bool CanRemoveView(IAppViewSettings view);

        bool CanRemoveAllViewsButOne(IAppViewSettings view);

        bool CanRemoveAllViews();

        bool RemoveAllViews();

        bool RemoveView(IAppViewSettings view);

        bool RemoveAllViewsButOne(IAppViewSettings view);

        void AddView(IAppViewSettings view);

        void HideView(IAppViewSettings view);

        IAppViewSettings FindFirstView(int type);

        IAppViewSettings ActiveView
        {
            get;
            set;
        }

        IAppView ActivePhysicalView
        {
            get;
        }

        List<IAppViewSettings> GetViewsOfType(int type);

        /// <summary>
        /// Takes an object rather than an IAppViewSettings.
        /// </summary>
        bool ShouldAddView(object o);
    }
}
