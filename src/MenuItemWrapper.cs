using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CalroVex.CommonComponents.General;

namespace CalroVex.Utils
{
    /// <summary>
    /// This class allows the developer to create an abstract object that 
    /// corresponds to Menu item or object for a MiniScope or batch software component.
    /// In this way functionality can be encapsulated for one type of MenuItem and 
    /// re-used for another type of MenuItem within another window or the tool bar.
    /// </summary>
    /// <remarks>
    /// <para class="text">
    /// Example of use:
    /// <code title="A sample method how to create an IPMenuItemWrapper.">
    /// private static void createIPMenuItemWrapper()
    /// {
    ///     MenuItem mi = new MenuItem();
    ///     mi.Tag = "OpenSample";
    ///     IPMenuItemWrapper imi = new IPMenuItemWrapper(mi);
    ///}
    /// </code>
    /// </para>
    /// </remarks>
    public class MenuItemWrapper
    {
        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public object Tag { get; set; }
        /// <summary>
        /// Gets or sets the object being wrapped.
        /// </summary>
        public object ContainedClass { get; set; }
        private string _menuCmd = "Undefined";
        /// <summary>
        /// Gets/Sets the menu command string.
        /// </summary>
        public string MenuCmd
        {
            get { return _menuCmd; }
            set { _menuCmd = value; }
        }
        /// <summary>
        /// Gets/Sets the menu parameter value.
        /// </summary>
        /// <value>The parameter.</value>
        public string Parameter { get; set; }
        /// <summary>
        /// The seperator between the command and parameter portion of the command string.
        /// </summary>
        /// <remarks>
        /// Only used if a parameter is included.
        /// </remarks>
        public static string ParameterSeperator = "|";
        /// <summary>
        /// Protected structor, ensures no-one creates an MenuItemWrapper without a
        /// corresponding object.
        /// </summary>
        protected MenuItemWrapper()
        {
            
        }
        /// <summary>
        /// Constructor that takes a class that represents a Menu item.
        /// </summary>
        /// <param name="containedClassIn">MenuItem class being wrapped.</param>
        public MenuItemWrapper(object containedClassIn)
        {
            // Keep the wrapped object even when it has no usable Tag, so the display properties
            // below can still reach it.
            ContainedClass = containedClassIn;
            string cmdParam = "";
            // The command string comes from the Tag of whichever supported item kind is given. The
            // Tag must be a string, or the cast throws InvalidCastException. An unsupported object
            // or a null Tag leaves the command empty.
            if (containedClassIn is MenuItem)
            {
                MenuItem mi = containedClassIn as MenuItem;
                if (mi != null && mi.Tag != null)
                {
                    cmdParam = (string)mi.Tag;
                }
            }
            else if (containedClassIn is ToolStripItem)
            {
                ToolStripItem tsmenuItem = containedClassIn as ToolStripItem;
                if (tsmenuItem != null && tsmenuItem.Tag != null)
                {
                    cmdParam = (string)tsmenuItem.Tag;
                }
            }
            else
            {
                // Any other object is tried as an IMenuItemWrapperControlHost. If that cast fails,
                // the command string stays empty and MenuCmd becomes the empty string, not
                // "Undefined".
                IMenuItemWrapperControlHost mic = containedClassIn as IMenuItemWrapperControlHost;
                if (mic != null)
                {
                    if (mic.Tag != null)
                    {
                        cmdParam = (string)mic.Tag;
                    }
                }
            }
            // This runs even for an empty string, so MenuCmd is overwritten and the "Undefined"
            // default never survives this constructor.
            SetCmdFromString(cmdParam);
        }
        /// <summary>
        /// Constructor for a MenuItemWrapper that does not have a physical Menu item
        /// wrapped around it.
        /// </summary>
        /// <param name="command">Command to be given to the program through the MenuItemWrapper interface.</param>
        public MenuItemWrapper([Localizable(false)] string command)
        {
            // There is no physical item, so every display property returns its default ("" or
            // false) and every setter does nothing.
            ContainedClass = null;
            // The command must not be null, because SetCmdFromString calls Contains on it and
            // would throw NullReferenceException.
            SetCmdFromString(command);
        }
        /// <summary>
        /// Sets the CMD from string.
        /// </summary>
        /// <param name="cmdString">The CMD string.</param>
        protected void SetCmdFromString(string cmdString)
        {
            // The string is split at the first separator only. For "Open|a|b", MenuCmd is "Open"
            // and Parameter is "a|b". For "Open|", Parameter is the empty string.
            if (cmdString.Contains(ParameterSeperator))
            {
                MenuCmd = cmdString.Substring(0, cmdString.IndexOf(ParameterSeperator, StringComparison.Ordinal));
                Parameter = cmdString.Substring(cmdString.IndexOf(ParameterSeperator, StringComparison.Ordinal) + 1);
            }
            else
            {
                // With no separator, Parameter keeps whatever value it had before. On a new
                // instance that value is null.
                MenuCmd = cmdString;
            }
        }
        /// <summary>
        /// Gets or sets the name of the feature.
        /// </summary> 
        public virtual string FeatureName
        {
            // This reads the same Text as the Text property, so FeatureName and Text always agree
            // for a wrapped item.
            get
            {
                // With no contained object, or one of an unsupported kind, the feature name is the
                // empty string.
                string featureName = "";
                if (ContainedClass != null)
                {
                    if (ContainedClass is MenuItem)
                        featureName = (ContainedClass as MenuItem).Text;
                    else if (ContainedClass is ToolStripItem)
                        featureName = (ContainedClass as ToolStripItem).Text;
                    else if (ContainedClass is IMenuItemWrapperControlHost)
                        featureName = (ContainedClass as IMenuItemWrapperControlHost).Text;

                }
                return featureName;
            }
            set
            {
                // Setting this changes the visible caption of the wrapped item, exactly as setting
                // Text does.
                if (ContainedClass != null)
                {
                    if (ContainedClass is MenuItem)
                        (ContainedClass as MenuItem).Text = value;
                    else if (ContainedClass is ToolStripItem)
                        (ContainedClass as ToolStripItem).Text = value;
                    else if (ContainedClass is IMenuItemWrapperControlHost)
                        (ContainedClass as IMenuItemWrapperControlHost).Text = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the text associated with the Menu item.
        /// </summary> 
        public virtual string Text
        {
            get
            {
                // This is empty when nothing is wrapped, so callers never get null from here for a
                // wrapper built without an item.
                string menuText = "";
                if (ContainedClass != null)
                {
                    if (ContainedClass is MenuItem)
                        menuText = (ContainedClass as MenuItem).Text;
                    else if (ContainedClass is ToolStripItem)
                        menuText = (ContainedClass as ToolStripItem).Text;
                    else if (ContainedClass is IMenuItemWrapperControlHost)
                        menuText = (ContainedClass as IMenuItemWrapperControlHost).Text;

                }
                return menuText;
            }
            set
            {
                if (ContainedClass != null)
                {
                    if (ContainedClass is MenuItem)
                        (ContainedClass as MenuItem).Text = value;
                    else if (ContainedClass is ToolStripItem)
                        (ContainedClass as ToolStripItem).Text = value;
                    else if (ContainedClass is IMenuItemWrapperControlHost)
                        (ContainedClass as IMenuItemWrapperControlHost).Text = value;
                }

            }
        }
        /// <summary>
        /// Is menu item enabled?
        /// </summary> 
        public virtual bool Enabled
        {
            get
            {
                // A wrapper with no item always reports disabled.
                bool menuEnabled = false;
                if (ContainedClass != null)
                {
                    if (ContainedClass is MenuItem)
                        menuEnabled = (ContainedClass as MenuItem).Enabled;
                    else if (ContainedClass is ToolStripItem)
                        menuEnabled = (ContainedClass as ToolStripItem).Enabled;
                    else if (ContainedClass is IMenuItemWrapperControlHost)
                        menuEnabled = (ContainedClass as IMenuItemWrapperControlHost).Enabled;

                }
                return menuEnabled;
            }
            set
            {
                if (ContainedClass != null)
                {
                    // The new value is assigned only when it differs, which avoids redundant
                    // writes and any change handling they would trigger. A MenuItem whose value
                    // already matches ends the chain without trying the other kinds, which is
                    // harmless because the object has one type.
                    if (ContainedClass is MenuItem && (ContainedClass as MenuItem).Enabled != value)
                        (ContainedClass as MenuItem).Enabled = value;
                    else if (ContainedClass is ToolStripItem && (ContainedClass as ToolStripItem).Enabled != value)
                        (ContainedClass as ToolStripItem).Enabled = value;
                    else if (ContainedClass is IMenuItemWrapperControlHost && (ContainedClass as IMenuItemWrapperControlHost).Enabled != value)
                        (ContainedClass as IMenuItemWrapperControlHost).Enabled = value;
                }
            }
        }
        /// <summary>
        /// Is the menu item visible?
        /// </summary> 
        public virtual bool Visible
        {
            get
            {
                // A wrapper with no item always reports hidden.
                bool menuVisible = false;
                if (ContainedClass != null)
                {
                    if (ContainedClass is MenuItem)
                        menuVisible = (ContainedClass as MenuItem).Visible;
                    else if (ContainedClass is ToolStripItem)
                        menuVisible = (ContainedClass as ToolStripItem).Visible;
                    else if (ContainedClass is IMenuItemWrapperControlHost)
                        menuVisible = (ContainedClass as IMenuItemWrapperControlHost).Visible;
                }
                return menuVisible;
            }
            set
            {
                if (ContainedClass != null)
                {
                    if (ContainedClass is MenuItem)
                        (ContainedClass as MenuItem).Visible = value;
                    else if (ContainedClass is ToolStripItem)
                        (ContainedClass as ToolStripItem).Visible = value;
                    else if (ContainedClass is IMenuItemWrapperControlHost)
                        (ContainedClass as IMenuItemWrapperControlHost).Visible = value;
                }
            }
        }
        /// <summary>
        /// Is menu item checked?
        /// </summary> 
        public virtual bool Checked
        {
            get
            {
                // A wrapper with no item always reports unchecked.
                bool menuChecked = false;
                if (ContainedClass != null)
                {
                    if (ContainedClass is MenuItem)
                        menuChecked = (ContainedClass as MenuItem).Checked;
                    else if (ContainedClass is ToolStripButton)
                        menuChecked = (ContainedClass as ToolStripButton).Checked;
                    else if (ContainedClass is ToolStripMenuItem)
                        menuChecked = (ContainedClass as ToolStripMenuItem).Checked;
                    else if (ContainedClass is IMenuItemWrapperControlHost)
                        menuChecked = (ContainedClass as IMenuItemWrapperControlHost).Checked;

                }
                return menuChecked;
            }
            set
            {
                if (ContainedClass != null)
                {
                    if (ContainedClass is MenuItem)
                        (ContainedClass as MenuItem).Checked = value;
                    else if (ContainedClass is ToolStripButton)
                        (ContainedClass as ToolStripButton).Checked = value;
                    else if (ContainedClass is ToolStripMenuItem)
                        (ContainedClass as ToolStripMenuItem).Checked = value;
                    else if (ContainedClass is IMenuItemWrapperControlHost)
                        (ContainedClass as IMenuItemWrapperControlHost).Checked = value;
                }
            }
        }

        /// <summary>
        /// Image for the MenuItem, if one exists, otherwise null.
        /// </summary>
        /// <remarks>
        /// Note: if not supported by the interface/underlying MenuItem, always returns null.
        /// </remarks>
        public virtual Image Image
        {
            get
            {
                // MenuItem has no image support, so null is returned for it directly.
                if (ContainedClass is MenuItem)
                {
                    return null;
                }
                if (ContainedClass is ToolStripItem)
                    return (ContainedClass as ToolStripItem).Image;
                return null;
            }
            set
            {
                // Images can be set only on a ToolStripItem. For every other kind the value is
                // dropped.
                if (ContainedClass is ToolStripItem)
                {
                    (ContainedClass as ToolStripItem).Image = value;
                }
            }
        }

        /// <summary>
        /// Gets tip for the menu item.
        /// </summary>
        /// <param name="title">Receives the title.</param>
        /// <param name="toolTipText">Receives the tool tip text.</param>
        /// <returns>True == success, false == does not support this function</returns>
        public virtual bool GetToolTip(out string title, out string toolTipText)
        {
            // Only the title is filled in, and it is the item's Text. toolTipText always comes
            // back empty. The method returns false only when no supported item is wrapped.
            bool successful = false;
            title = string.Empty;
            toolTipText = string.Empty;

            MenuItem mi = ContainedClass as MenuItem;
            if (mi != null)
            {
                title = mi.Text;
                successful = true;
            }
            else
            {
                ToolStripItem tsmi = ContainedClass as ToolStripItem;
                if (tsmi != null)
                {
                    title = tsmi.Text;
                    successful = true;
                }
                else
                {
                    IMenuItemWrapperControlHost mic = ContainedClass as IMenuItemWrapperControlHost;
                    if (mic != null)
                    {
                        title = mic.Text;
                        successful = true;
                    }
                }
            }
            return successful;
        }
        /// <summary>
        /// Sets the tip.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="toolTipText">The tool tip text.</param>
        public virtual void SetToolTip(string title, string toolTipText)
        {
            // Only the title is applied, and it replaces the item's Text. toolTipText is ignored
            // for every item kind.
            MenuItem mi = ContainedClass as MenuItem;
            if (mi != null)
            {
                mi.Text = title;
            }
            else
            {
                ToolStripItem tsmi = ContainedClass as ToolStripItem;
                if (tsmi != null)
                {
                    tsmi.Text = title;
                }
                else
                {
                    IMenuItemWrapperControlHost mic = ContainedClass as IMenuItemWrapperControlHost;
                    if (mic != null)
                    {
                        mic.Text = title;
                    }
                }
            }
        }
    }
}
