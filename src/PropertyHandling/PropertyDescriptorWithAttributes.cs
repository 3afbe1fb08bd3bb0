using System;
using System.ComponentModel;

using CalroVex.CommonComponents.General;

namespace CalroVex.Utils.PropertyHandling
{
    /// <summary>
    /// Implements a dynamic <see cref="PropertyDescriptor"/>.
    /// </summary>
    /// <remarks>
    /// Built out of an existing <see cref="PropertyDescriptor"/> and a 
    /// <see cref="PropertyDescriptionAttributes"/>.
    /// </remarks>
    class PropertyDescriptorWithAttributes : PropertyDescriptor
    {
        /// <summary>
        /// Will delegate calls to the original PropertyDescriptor except for certain methods
        /// </summary>
        private readonly PropertyDescriptor _baseDescriptor;

        /// <summary>
        /// Snapshot taken when GetProperties ran. Display name, description, category, read-only
        /// and browsable state come from here, not from the base descriptor.
        /// </summary>
        private readonly PropertyDescriptionAttributes _attributes;

        /// <summary>
        /// The base constructor copies name and attributes from the wrapped descriptor, so
        /// Converter and editor resolve as they do for the original property.
        /// </summary>
        public PropertyDescriptorWithAttributes(PropertyDescriptor basePropertyDescriptor, PropertyDescriptionAttributes propertyAttributes)
            :
            base(basePropertyDescriptor)
        {
            CheckParameter.ForNull(basePropertyDescriptor);
            CheckParameter.ForNull(propertyAttributes);

            _baseDescriptor = basePropertyDescriptor;
            _attributes = propertyAttributes;
        }

        /// <summary>
        /// Implements CanResetValue
        /// </summary>
        /// <param name="component">Designator to the object containing the property</param>
        /// <returns><see langword="true"/> if the value of the property can be reset</returns>
        public override bool CanResetValue(Object component)
        {
            return _baseDescriptor.CanResetValue(component);
        }

        /// <summary>
        /// The component type of the original descriptor.
        /// </summary>        
        public override Type ComponentType
        {
            get { return _baseDescriptor.ComponentType; }
        }

        /// <summary>
        /// The display name from the Attribute object.
        /// </summary>
        public override String DisplayName
        {
            get
            {
                return _attributes.DisplayName;
            }
        }

        /// <summary>
        /// The description from the Attribute object.
        /// </summary>
        public override String Description
        {
            get { return _attributes.Description; }
        }

        /// <summary>
        /// The category from the Attribute object
        /// </summary>
        public override string Category
        {
            get { return _attributes.Category; }
        }

        /// <summary>
        /// GetValue returns the value from the original descriptor.
        /// </summary>
        /// <param name="component">element designator</param>
        /// <returns>property value</returns>
        public override Object GetValue(Object component)
        {
            return _baseDescriptor.GetValue(component);
        }

        /// <summary>
        /// Read-only state comes from the snapshot, so a dynamic provider can lock or unlock
        /// editing.
        /// </summary>
        public override Boolean IsReadOnly
        {
            get { return _attributes.IsReadOnly; }
        }

        /// <summary>
        /// The name from the original descriptor.
        /// </summary>
        public override String Name
        {
            get { return _baseDescriptor.Name; }
        }

        /// <summary>
        /// The property type from the original descriptor.
        /// </summary>
        public override Type PropertyType
        {
            get { return _baseDescriptor.PropertyType; }
        }

        /// <summary>
        /// ResetValue implementation
        /// </summary>
        /// <param name="component">element designator</param>
        public override void ResetValue(Object component)
        {
            _baseDescriptor.ResetValue(component);
        }

        /// <summary>
        /// Delegates to the original descriptor.
        /// </summary>
        /// <param name="component">addressor</param>
        /// <returns><see langword="true"/> if the value needs to be persisted</returns>
        public override bool ShouldSerializeValue(Object component)
        {
            return _baseDescriptor.ShouldSerializeValue(component);           
        }

        public override Boolean IsBrowsable
        {
            get { return _attributes.IsBrowsable; }
        }

        /// <summary>
        /// The set method updates the property through the original descriptor
        /// </summary>
        /// <param name="component">element designator</param>
        /// <param name="value">new value</param>
        public override void SetValue(Object component, Object value)
        {
            // Every exception is shown in a message box and swallowed. The grid sees no failure,
            // and the property keeps whatever the base setter left. The specific handlers must
            // stay before the final Exception handler, which would otherwise take every failure.
            try
            {
                // Converter is inherited from the wrapped descriptor's attributes.
                LocalizedEnumConverter enumConverter = Converter as LocalizedEnumConverter;
                string strValue = value as string;
                if ((enumConverter != null) && (strValue != null))
                {
                    // we are being asked to set a string that is the value for one of the items of this Enum
                    // Finds the text among the standard values, ignoring case, and takes the
                    // matched item's enum value. Null items are skipped. Example: values "Low",
                    // "High" and the text "high" give the value shown as "High".
                    if (enumConverter.GetStandardValues() is TypeConverter.StandardValuesCollection values)
                    {
                        foreach (string item in values)
                        {
                            if (item != null)
                            {
                                if (string.Compare(item, strValue, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    // We have found the item
                                    value = enumConverter.ConvertFrom(item);
                                    break;
                                }
                            }
                        }
                    }
                    // With no match, the original string is passed on.
                    _baseDescriptor.SetValue(component, value);
                }
                else
                {
                    _baseDescriptor.SetValue(component, value);
                }
            }
            catch (PropertyValueOutOfRangeException e)
            {
                // Out-of-range errors supply their own title. They are shown without an owner
                // window.
                TAMessageBox.Show(null,
                                e.Title, e.MessageOnly, System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Warning, null);
            }
            catch (PropertyException e)
            {
                TAMessageBox.Show(null,
                                string.Empty, e.Message, System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Warning, null);
            }
            catch (ArgumentOutOfRangeException e)
            {
                TAMessageBox.Show(null,
                            string.Empty, e.Message, System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Warning, null);
            }
            catch (Exception e)
            {
                // Anything not handled above is shown over the main form, as an error rather than
                // a warning.
                TAMessageBox.Show(MainApp.App.MainForm,
                                string.Empty, e.Message,
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error, string.Empty);
            }
        }
    }
}
