/*
 * Binds the social-protection menu entries to their settings. Each setting is paired with a table
 * from the view data that maps its allowed values to labels. Each change made through an entry is
 * reported to hand-menu tracking with the tab id, the setting name and the new value as text.
 */
using Meldator.Menus;
using Meldator.Settings;

namespace Meldator.SocialProtection
{
    public class SocialProtectionSettingsMenuViewController : MenuViewController<SocialProtectionSettingsMenuViewData>
    {
        private readonly SettingValues<float> personalBoundaryRange;
        private readonly SettingValues<bool> personalBoundaryEnabled;

        public SocialProtectionSettingsMenuViewController(
            SocialProtectionSettingsMenuViewData viewData,
            Setting<float> personalBoundaryRangeSetting,
            Setting<bool> personalBoundaryEnabledSetting,
            IHandMenuTracking tracking) : base(viewData, tracking)
        {
            personalBoundaryRange = new SettingValues<float>(personalBoundaryRangeSetting, viewData.rangeValues);
            personalBoundaryEnabled = new SettingValues<bool>(personalBoundaryEnabledSetting, viewData.enabledValues);

            viewData.personalBoundaryRangeSetting.SetupWithValues(personalBoundaryRange, OnSettingChanged);
            viewData.personalBoundaryEnabledSetting.SetupWithValues(personalBoundaryEnabled, OnSettingChanged);
        }

        /// <summary>
        /// The value is formatted by string interpolation, so a range of 1.5 is reported as "1.5"
        /// and enabled true as "True".
        /// </summary>
        private void OnSettingChanged<T>(string settingString, T newValue)
        {
            tracking.HandMenuSettingsChanged(ViewData.tabId, settingString, $"{newValue}");
        }
    }
}
