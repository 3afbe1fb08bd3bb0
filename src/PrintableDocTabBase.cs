/*
 * Adds printing to a document tab. The menu step always enables FilePrint, and the command step
 * sends it to OnPrint. Every other command falls through to DocTabBase. Print and PrintPreview
 * from the base are routed to the abstract OnPrint and OnPrintPreview, which subclasses supply.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using CalroVex.PublicInterfaces.Utils.Enums;

namespace CalroVex.Utils
{
    /// <summary>
    /// Abstract base class for document tabs that print and print preview via OnPrint and OnPrintPreview
    /// </summary>
    public abstract class PrintableDocTabBase : DocTabBase
    {
        protected PrintableDocTabBase(IAppDoc document, IAppViewSettings settings) : base(document, settings) { }

        public override bool TweakMenuItem(MenuItemWrapper mi)
        {
            bool handled = false;

            switch (mi.MenuCmd)
            {
                // FilePrint is enabled unconditionally, without asking the subclass whether there
                // is anything to print.
                case FileCommands.FilePrint:
                    mi.Enabled = true;
                    handled = true;
                    break;
            }

            // The base sees the item only when this class did not claim it, so the base never
            // changes FilePrint's enabled state.
            if (handled == false)
                handled = base.TweakMenuItem(mi);

            return handled;
        }

        public override bool HandleCmd(MenuItemWrapper mi)
        {
            bool handled = false;

            switch (mi.MenuCmd)
            {
                // The flag is set before OnPrint runs, so the command counts as handled even if
                // printing is cancelled or fails.
                case FileCommands.FilePrint:
                    handled = true;
                    OnPrint();
                    break;
            }

            if (handled == false)
                handled = base.HandleCmd(mi);

            return handled;
        }

        /// <summary>
        /// Print semantics
        /// </summary>
        public abstract void OnPrint();

        /// <summary>
        /// Print semantics
        /// </summary>
        public abstract void OnPrintPreview();
        /// <summary>
        /// Print semantics
        /// </summary>
        public override void Print(bool showPrintDialog)
        {
                OnPrint();    
        }
        /// <summary>
        /// Print semantics
        /// </summary>
        public override void PrintPreview()
        {
                OnPrintPreview();
        }
    }
}
