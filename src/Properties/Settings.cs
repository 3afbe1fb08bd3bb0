/*
 * Holds the user-scoped page setup that persists between runs through .NET application settings.
 * Callers share the one synchronized instance from Default and read or write each print setting by
 * key through the base indexer. Saving to disk is left to the base class's Save, which the shown
 * code does not call.
 */
using System.Configuration;
using System.Drawing.Printing;

namespace CalroVex.Utils.Properties
{
    /// <summary>
    /// The library's user settings: the page setup that TaListPrinter keeps between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that every thread reading Default uses the same
        /// lock-protected settings object.
        /// </summary>
        private static readonly Settings _default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return _default;
            }
        }

        /// <summary>
        /// The XML default gives 100 for each margin, which System.Drawing.Printing measures in
        /// hundredths of an inch.
        /// </summary>
        [UserScopedSetting]
        [SettingsSerializeAs(SettingsSerializeAs.Xml)]
        [DefaultSettingValue("<Margins><Left>100</Left><Right>100</Right><Top>100</Top><Bottom>100</Bottom></Margins>")]
        public Margins Print_Margins
        {
            get { return (Margins)this["Print_Margins"]; }
            set { this["Print_Margins"] = value; }
        }

        [UserScopedSetting]
        public PaperSource Print_PaperSource
        {
            get { return (PaperSource)this["Print_PaperSource"]; }
            set { this["Print_PaperSource"] = value; }
        }

        [UserScopedSetting]
        public PaperSize Print_PaperSize
        {
            get { return (PaperSize)this["Print_PaperSize"]; }
            set { this["Print_PaperSize"] = value; }
        }

        /// <summary>
        /// The "False" default keeps the (bool) cast in the getter from meeting a null value before
        /// anything has been saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Print_Landscape
        {
            get { return (bool)this["Print_Landscape"]; }
            set { this["Print_Landscape"] = value; }
        }
    }
}
