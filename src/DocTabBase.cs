using System.Windows.Forms;

namespace CalroVex.Utils
{
    /// <summary>
    /// Base control of a document tab: it holds the tab's document and view settings and takes
    /// the menu commands that derived tabs do not handle.
    /// </summary>
    public class DocTabBase : UserControl, ICmdConsumer
    {
        private readonly IAppDoc _document;
        private readonly IAppViewSettings _settings;

        public DocTabBase(IAppDoc document, IAppViewSettings settings)
        {
            _document = document;
            _settings = settings;
        }

        /// <summary>
        /// Sets the state of the tab's own menu items; false for a command it does not know.
        /// </summary>
        public virtual bool TweakMenuItem(MenuItemWrapper mi)
        {
            return false;
        }

        /// <summary>
        /// Runs the tab's own menu commands; false for a command it does not know.
        /// </summary>
        public virtual bool HandleCmd(MenuItemWrapper mi)
        {
            return false;
        }

        /// <summary>
        /// Prints the tab; a tab that prints overrides this.
        /// </summary>
        public virtual void Print(bool showPrintDialog)
        {
        }

        /// <summary>
        /// Shows the tab's print preview; a tab that prints overrides this.
        /// </summary>
        public virtual void PrintPreview()
        {
        }

        /// <summary>
        /// Whether the tab offers a page setup.
        /// </summary>
        public virtual bool CanPageSetup
        {
            get
            {
                return false;
            }
        }
    }
}
