/*
 * Registers the social-protection settings and adds their tab to the settings menu.
 * SetupPlayerPrefsSettings adds the boundary range and enabled settings, binds them to
 * PersonalBoundrySettings, and adds the push-to-talk device and button enums.
 * AddSocialProtectionMenuTab fetches the range and enabled settings by key, so it needs the setup
 * to have run first.
 */
using Meldator.Menus;
using Meldator.Settings;
using Meldator.PersonalBoundary;

namespace Meldator.SocialProtection
{
    public class SocialProtectionQuickSetup
    {
        public void SetupPlayerPrefsSettings(
            SettingsManager settingsManager,
            PersonalBoundrySettings personalBoundarySettings)
        {
            // AddCallbackAndCallNow applies the current value, or the default of 1, to the
            // boundary range at once and again on each later change.
            settingsManager
                .AddFloatSetting(SocialProtectionSettings.PersonalBoundaryRangeSettingsKey, defaultValue: 1f)
                .AddCallbackAndCallNow(newValue => personalBoundarySettings.range = newValue);
            settingsManager
                .AddBoolSetting(SocialProtectionSettings.PersonalBoundaryEnabledSettingsKey, defaultValue: true)
                .AddCallbackAndCallNow(newValue => personalBoundarySettings.enabled = newValue);
            // Defaults pair the left controller as main device with the right as alternate, both
            // using the primary button.
            settingsManager.AddEnumSetting(SocialProtectionSettings.PushToTalkDeviceSettingsKey, RGXR_Device.LeftTouch);
            settingsManager.AddEnumSetting(SocialProtectionSettings.PushToTalkAltDeviceSettingsKey, RGXR_Device.RightTouch);
            settingsManager.AddEnumSetting(SocialProtectionSettings.PushToTalkButtonSettingsKey, RGXR_Bool.PrimaryButton);
        }

        public void AddSocialProtectionMenuTab(
            CategoryViewController settingsViewController,
            MenuContainerViewController menuContainerViewController,
            SettingsManager settingsManager,
            MenuViewPrefab settingsSocialProtectionView,
            MenuSectionInfo settingsSectionInfo,
            MenuSectionInfo socialProtectionSectionInfo,
            IHandMenuTracking tracking)
        {
            settingsViewController.AddCategory(socialProtectionSectionInfo);
            // The subview is created under the settings section id and the social-protection id,
            // and registered below under that same pair.
            var view = new SocialProtectionSettingsMenuViewController(
                menuContainerViewController
                    .CreateSubview<SocialProtectionSettingsMenuViewData>(
                        settingsSocialProtectionView,
                        settingsSectionInfo.id, 
                        socialProtectionSectionInfo.id), 
                settingsManager.GetSetting<float>(SocialProtectionSettings.PersonalBoundaryRangeSettingsKey),
                settingsManager.GetSetting<bool>(SocialProtectionSettings.PersonalBoundaryEnabledSettingsKey),
                tracking);
            menuContainerViewController.RegisterView(view, settingsSectionInfo.id, socialProtectionSectionInfo.id);
        }
    }
}
