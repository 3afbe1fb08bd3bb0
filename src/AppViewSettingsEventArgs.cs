/*
 * Carries a settings part and a view-settings object through the SingleEventArgs base, tagging
 * every instance with the static AppViewSettingsEventType value; both values are fixed at
 * construction and exposed read-only.
 */
using CalroVex.CommonComponents.General;

namespace CalroVex.Utils
{
    public class AppViewSettingsEventArgs : SingleEventArgs
    {
        private readonly AppViewSettingsPart _part;
        private readonly IAppViewSettings _viewSettings;

        public AppViewSettingsEventArgs(AppViewSettingsPart part, IAppViewSettings viewSettings)
            : base(AppViewSettingsEventType)
        {
            _part = part;
            _viewSettings = viewSettings;
        }

        /// <summary>
        /// Still sets the type tag, but leaves Part and ViewSettings null or default.
        /// </summary>
        protected AppViewSettingsEventArgs()
            : base(AppViewSettingsEventType)
        {
        }

        public AppViewSettingsPart Part
        {
            get { return _part; }
        }

        public IAppViewSettings ViewSettings
        {
            get { return _viewSettings; }
        }

        public static int AppViewSettingsEventType = 100;
    }
}
