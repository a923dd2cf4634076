using System.Collections.Generic;

namespace Meldator.Settings
{
    /// <summary>
    /// A setting with its table of value to label, in the order that a menu row steps through.
    /// </summary>
    public class SettingValues<T>
    {
        public readonly Setting<T> setting;
        public readonly Dictionary<T, string> labels;

        public SettingValues(Setting<T> setting, Dictionary<T, string> labels)
        {
            this.setting = setting;
            this.labels = labels;
        }
    }
}
