/*
 * Tests the social protection settings: values loaded from PlayerPrefs at Start, changes written
 * back to PlayerPrefs, the menu page that edits them, and the analytics lines those edits produce.
 * Page looks up the "settings"/"social_protection" view and casts it, so it works only after Start
 * has built the menu.
 */
using Meldator.Settings;
using System.IO;
using UnityEngine;
using Xunit;

namespace Meldator.SocialProtection.Tests
{
    public class SettingsTests : ModuleTest
    {
        private SocialProtectionSettingsMenuViewData Page()
        {
            var view = (SocialProtectionSettingsMenuViewController)startup.menuContainerViewController.GetView("settings", "social_protection");
            return view.ViewData;
        }

        [Fact]
        public void SettingsStartFromStoredValuesAndStoreNewOnes()
        {
            PlayerPrefs.SetFloat(SocialProtectionSettings.PersonalBoundaryRangeSettingsKey, 2f);
            PlayerPrefs.SetInt(SocialProtectionSettings.PersonalBoundaryEnabledSettingsKey, 0);
            // The stored push-to-talk device is the right controller, so holding the left
            // controller's button below leaves the mic muted.
            PlayerPrefs.SetInt(SocialProtectionSettings.PushToTalkDeviceSettingsKey, (int)RGXR_Device.RightTouch);
            PlayerPrefs.SetInt(SocialProtectionSettings.PushToTalkEnabledSettingsKey, 1);
            startup.Start();
            Assert.Equal((2f, false), (startup.personalBoundarySettings.range, startup.personalBoundarySettings.enabled));
            MeldatorXR.SetDeviceBool(RGXR_Device.LeftTouch, RGXR_Bool.PrimaryButton, true);
            startup.Update();
            Assert.True(startup.muteManager.IsPlayerMuted(1));
            startup.settingsManager.GetSetting<float>(SocialProtectionSettings.PersonalBoundaryRangeSettingsKey).SetValue(3f);
            Assert.Equal(3f, startup.personalBoundarySettings.range);
            // One SetValue updates both the live personal boundary settings and the stored
            // PlayerPrefs value.
            Assert.Equal(3f, PlayerPrefs.GetFloat(SocialProtectionSettings.PersonalBoundaryRangeSettingsKey, 0f));
        }

        [Fact]
        public void MenuTabEditsTheSettings()
        {
            startup.Start();
            var sent = new StringWriter();
            // Analytics lines are captured in this writer so the test can compare them exactly.
            startup.tracking.output = sent;
            Assert.Contains(startup.socialProtectionSectionInfo, startup.settingsViewController.categories);
            var page = Page();
            // Defaults are a 1 m range with the boundary enabled; a single next press moves the
            // range to 1.5 m and toggles enabled to OFF.
            Assert.Equal(("1m", "ON"), (page.personalBoundaryRangeSetting.valueLabel, page.personalBoundaryEnabledSetting.valueLabel));
            page.personalBoundaryRangeSetting.PressNextArrow();
            page.personalBoundaryEnabledSetting.PressNextArrow();
            Assert.Equal(("1.5m", "OFF"), (page.personalBoundaryRangeSetting.valueLabel, page.personalBoundaryEnabledSetting.valueLabel));
            Assert.Equal((1.5f, false), (startup.personalBoundarySettings.range, startup.personalBoundarySettings.enabled));
            // One line per change, in the order made, giving the menu, the setting key and the new
            // value; CRLF is turned into LF so the check passes on every platform.
            Assert.Equal(
                "analytics: HandMenuSettingsChanged social_protection Meldator.PersonalBoundaryRange 1.5\n"
                + "analytics: HandMenuSettingsChanged social_protection Meldator.PersonalBoundaryEnabled False\n",
                sent.ToString().Replace("\r\n", "\n"));
        }

        [Fact]
        public void RowStepsIntoTheTableAndWrapsAtItsEnds()
        {
            PlayerPrefs.SetFloat(SocialProtectionSettings.PersonalBoundaryRangeSettingsKey, 2.5f);
            startup.Start();
            var row = Page().personalBoundaryRangeSetting;
            // 2.5 is not an entry in the range table, so the label is null. Next then goes to the
            // first entry, 0.5m, and previous from there wraps to the last entry, 5m.
            Assert.Null(row.valueLabel);
            row.PressNextArrow();
            Assert.Equal("0.5m", row.valueLabel);
            row.PressPreviousArrow();
            Assert.Equal(5f, startup.personalBoundarySettings.range);
            Assert.Equal("5m", row.valueLabel);
        }

        [Fact]
        public void CallbacksRunInsideSetValueAfterTheValueIsStored()
        {
            var setting = new SettingsManager().AddBoolSetting("key", false);
            // -1 means the callback never ran; 1 shows it ran inside SetValue after the true value
            // was already stored.
            var storedWhenCalled = -1;
            setting.AddCallback(newValue => storedWhenCalled = PlayerPrefs.GetInt("key", -1));
            setting.SetValue(true);
            Assert.Equal(1, storedWhenCalled);
        }
    }
}
