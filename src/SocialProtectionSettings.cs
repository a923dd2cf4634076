/*
 * Keys under which social-protection settings are added and later fetched; a setting must be added
 * and looked up with the same string.
 */
namespace Meldator.SocialProtection
{
    public class SocialProtectionSettings
    {
        public const string PersonalBoundaryRangeSettingsKey = "Meldator.PersonalBoundaryRange";
        public const string PersonalBoundaryEnabledSettingsKey = "Meldator.PersonalBoundaryEnabled";
        public const string PushToTalkDeviceSettingsKey = "Meldator.PushToTalkDevice";
        public const string PushToTalkAltDeviceSettingsKey = "Meldator.PushToTalkAltDevice";
        public const string PushToTalkButtonSettingsKey = "Meldator.PushToTalkButton";
        /// <summary>
        /// The push-to-talk enabled key is kept here with the others in the same naming scheme.
        /// </summary>
        public const string PushToTalkEnabledSettingsKey = "Meldator.PushToTalkEnabled";
    }
}
