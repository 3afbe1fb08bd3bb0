/*
 * Options-dialog contracts: a host adds and removes option items and shows the dialog at a named
 * panel. Each item has a title and an array of subforms. Each subform supplies a combo entry, a
 * header image and label, a WinForms Panel, and a DialogClosed callback.
 */
#region Using directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CalroVex.Utils
{
    public interface IMercuryOptionsPanel
    {
        void Initialize(Form parent);
    }

    public interface IOptionItem
    {
        string Title
        {
            get;
        }

        IOptionSubForm[] OptionItems
        {
            get;
        }
    }

    public interface IOptionSubForm
    {
        string ComboListString
        {
            get;
        }

        Image PictureHeader
        {
            get;
        }

        string LabelHeader
        {
            get;
        }

        Panel OptionForm
        {
            get;
        }

        void DialogClosed();
    }

    public interface IOptionsHost
    {
        void AddOptionItem(IOptionItem itemToAdd);

        void RemoveOptionItem(IOptionItem itemToRemove);

        void ShowOptionsDialog(string panelToDisplay);
    }
}
