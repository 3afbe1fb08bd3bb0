using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    /// <summary>
    /// This is a Controller helper for creating a menu item that will only be enabled and
    /// non in place of the generic handling of menu item container entries.
    /// </summary>
    public class MenuItemWrapperNoContainer : CalroVex.Utils.MenuItemWrapper
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="command">command name.</param>
        public MenuItemWrapperNoContainer([Localizable(false)] string command)
            : base(command)
        {
            // over riding up the base class.
            this.ContainedClass = new menuEnableCont();
        }

        /// <summary>
        /// Menu Enable container class.
        /// </summary>
        private class menuEnableCont : IMenuItemWrapperControlHost
        {
            /// <summary>
            /// Clone method, _not_ supported because its an interface and never created by the user.
            /// </summary>
            /// <returns>NA.</returns>
            public ToolStripControlHost Clone()
            {
                // Every member that needs a real control throws, so base code that calls Clone,
                // ContextMenu, HandleClick or adds a Clicked handler will fail.
                throw new NotSupportedException();
            }

            /// <summary>
            /// gets or sets the Context menu.
            /// </summary>
            /// <remarks>_not_ Supported.</remarks>
            public ContextMenuStrip ContextMenu
            {
                get
                {
                    throw new NotSupportedException();
                }

                set
                {
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// Clicked event.
            /// </summary>
            public event EventHandler Clicked
            {
                add
                {
                    throw new System.NotSupportedException();
                }

                // Removing a handler is silently ignored, so detaching code in the base does not
                // throw even though adding does.
                remove
                {
                    // don't do anything, these are always enabled.
                }
            }

            /// <summary>
            /// Handle the click event.
            /// </summary>
            /// <returns>was handled.</returns>
            public bool HandleClick()
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Gets or sets the tag.
            /// </summary>
            public object Tag { get; set; }

            /// <summary>
            /// Gets or sets the Feature Name.
            /// </summary>
            public string FeatureName { get; set; }

            /// <summary>
            /// gets or sets the text.
            /// </summary>
            public string Text { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether enabled.
            /// </summary>
            public bool Enabled { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether visible.
            /// </summary>
            public bool Visible { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether checked.
            /// </summary>
            public bool Checked { get; set; }
        }
    }
}
