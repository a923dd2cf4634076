/*
 * Tests how push-to-talk mutes player 1's microphone, working through the module started by the
 * shared test base. The test class registers itself as a push-to-talk listener and appends every
 * reported active state to `heard`, so a test can check the whole order of notifications. Each
 * test starts through StartWithPushToTalk, which runs Start before registering the listener and
 * reading the setting. Input is driven by setting a device's primary button and then running
 * Update.
 */
using Meldator.Settings;
using Meldator.SocialProtection.PushToTalk;
using System.Collections.Generic;
using Xunit;

namespace Meldator.SocialProtection.Tests
{
    public class PushToTalkTests : ModuleTest, IPushToTalkEventListener
    {
        /// <summary>
        /// Filled in call order by OnPushActiveStateChanged and never cleared, so it holds every
        /// notification since the listener was added.
        /// </summary>
        private readonly List<bool> heard = new List<bool>();

        void IPushToTalkEventListener.OnPushActiveStateChanged(bool isPushActive)
        {
            heard.Add(isPushActive);
        }

        private Setting<bool> StartWithPushToTalk(bool enabled)
        {
            startup.Start();
            startup.pushToTalkManager.AddEventListener(this);
            var pushToTalk = startup.settingsManager.GetSetting<bool>(SocialProtectionSettings.PushToTalkEnabledSettingsKey);
            pushToTalk.SetValue(enabled);
            startup.Update();
            return pushToTalk;
        }

        private bool MicMuted()
        {
            return startup.muteManager.IsPlayerMuted(1);
        }

        private void Hold(RGXR_Device device, bool isPressed)
        {
            MeldatorXR.SetDeviceBool(device, RGXR_Bool.PrimaryButton, isPressed);
            startup.Update();
        }

        [Fact]
        public void MicIsMutedUnlessTheButtonIsHeld()
        {
            var pushToTalk = StartWithPushToTalk(false);
            Assert.False(MicMuted());
            pushToTalk.SetValue(true);
            // Muting is expected straight after SetValue, before any Update runs.
            Assert.True(MicMuted());
            startup.Update();
            Hold(RGXR_Device.LeftTouch, true);
            Assert.False(MicMuted());
            Hold(RGXR_Device.LeftTouch, false);
            Assert.True(MicMuted());
            // Here the right controller also unmutes, after the left one was used.
            Hold(RGXR_Device.RightTouch, true);
            Assert.False(MicMuted());
            // The five entries alternate, so no state is reported twice in a row from setup to the
            // final hold.
            Assert.Equal(new[] { true, false, true, false, true }, heard);
        }

        [Fact]
        public void MuteButtonTurnsPushToTalkOffAndBackOn()
        {
            var pushToTalk = StartWithPushToTalk(true);
            // With push-to-talk on, the mute button turns the setting off and leaves the mic open;
            // a second press turns it back on and mutes again.
            startup.muteManager.PressMuteButton();
            Assert.False(MicMuted());
            Assert.False(pushToTalk.value);
            startup.Update();
            startup.muteManager.PressMuteButton();
            Assert.True(MicMuted());
            Assert.True(pushToTalk.value);
            startup.Update();
            Hold(RGXR_Device.LeftTouch, true);
            Assert.False(MicMuted());
        }

        [Fact]
        public void MuteByButtonLeavesPushToTalkOffWhenItsSettingTurnedItOff()
        {
            var pushToTalk = StartWithPushToTalk(true);
            pushToTalk.SetValue(false);
            // Once the setting itself has turned push-to-talk off, the mute button only mutes and
            // does not turn push-to-talk back on.
            startup.muteManager.PressMuteButton();
            startup.Update();
            Assert.True(MicMuted());
            Assert.False(pushToTalk.value);
        }

        [Fact]
        public void AnotherSourcesMuteStaysWhileTheButtonIsHeld()
        {
            StartWithPushToTalk(true);
            // A mute from another source stays on both while the button is held and after the mute
            // button is pressed.
            startup.muteManager.SetPlayerMuted(1, true, "moderator", broadcast: false);
            Hold(RGXR_Device.LeftTouch, true);
            Assert.True(MicMuted());
            startup.muteManager.PressMuteButton();
            Assert.True(MicMuted());
        }
    }
}
