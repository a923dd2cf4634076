using Meldator.Settings;
using System;
using System.Collections.Generic;

namespace Meldator.Menus
{
    /// <summary>
    /// One row of a settings page: the label of its setting's value, and arrow buttons that step
    /// through the values of its table, wrapping at either end.
    /// </summary>
    public class SettingEntryData
    {
        /// <summary>
        /// Null while the setting's value is not in the table.
        /// </summary>
        public string valueLabel;
        private Action<int> step;

        public void SetupWithValues<T>(SettingValues<T> settingValues, Action<string, T> onSettingChanged)
        {
            var setting = settingValues.setting;
            var values = new List<T>(settingValues.labels.Keys);
            settingValues.labels.TryGetValue(setting.value, out valueLabel);
            step = direction =>
            {
                // A value not in the table has index -1, so it steps to a value of the table.
                var index = ((values.IndexOf(setting.value) + direction) % values.Count + values.Count) % values.Count;
                setting.SetValue(values[index]);
                valueLabel = settingValues.labels[values[index]];
                onSettingChanged(setting.key, values[index]);
            };
        }

        public void PressNextArrow()
        {
            step(1);
        }

        public void PressPreviousArrow()
        {
            step(-1);
        }
    }
}
