/*
 * Application preferences that can be cloned, reset to defaults, applied from another source,
 * loaded from or saved to IPreferences, and read or written by value name.
 */
namespace CalroVex.Utils
{
    public interface IApplicationPropertiesEdit : IPropertiesEdit
    {
        object Clone();

        void ResetToDefaults();

        void ApplySettings(object source, SaveProperties doSave);

        void Load(IPreferences preferences);
        void Save(IPreferences preferences);

        object GetPreferenceValue([System.ComponentModel.Localizable(false)] string valueName);
        void SetPreferenceValue([System.ComponentModel.Localizable(false)] string valueName, object value);
    }

}
