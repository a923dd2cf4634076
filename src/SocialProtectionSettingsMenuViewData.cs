/*
 * Holds the menu entries for the social-protection tab and the value-to-label tables the view
 * controller binds to the range and enabled settings.
 */
using Meldator.Menus;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Meldator.SocialProtection
{
    public class SocialProtectionSettingsMenuViewData : MenuViewData
    {
        public SettingEntryData personalBoundaryRangeSetting;
        public SettingEntryData personalBoundaryEnabledSetting;
        public EventTrigger[] buttonTriggers;

        /// <summary>
        /// Selectable boundary ranges in metres with their labels; the default range of 1 from
        /// quick setup appears as "1m".
        /// </summary>
        public Dictionary<float, string> rangeValues = new Dictionary<float, string>
        {
            { 0.5f, "0.5m" },
            { 1f, "1m" },
            { 1.5f, "1.5m" },
            { 2f, "2m" },
            { 3f, "3m" },
            { 4f, "4m" },
            { 5f, "5m" }
        };

        public Dictionary<bool, string> enabledValues = new Dictionary<bool, string>
        {
            { false, "OFF" },
            { true, "ON" }
        };
    }
}
