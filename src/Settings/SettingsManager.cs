using System;
using System.Collections.Generic;
using UnityEngine;

namespace Meldator.Settings
{
    /// <summary>
    /// Registers settings under their persistent keys. A setting starts with the value stored in
    /// PlayerPrefs under its key, else with its default, and stores each new value there.
    /// </summary>
    public class SettingsManager
    {
        private readonly Dictionary<string, object> settings = new Dictionary<string, object>();

        public Setting<float> AddFloatSetting(string key, float defaultValue)
        {
            return Add(new Setting<float>(key, PlayerPrefs.GetFloat(key, defaultValue), newValue => PlayerPrefs.SetFloat(key, newValue)));
        }

        public Setting<bool> AddBoolSetting(string key, bool defaultValue)
        {
            var stored = PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
            return Add(new Setting<bool>(key, stored, newValue => PlayerPrefs.SetInt(key, newValue ? 1 : 0)));
        }

        public Setting<T> AddEnumSetting<T>(string key, T defaultValue) where T : struct, Enum
        {
            var stored = (T)Enum.ToObject(typeof(T), PlayerPrefs.GetInt(key, Convert.ToInt32(defaultValue)));
            return Add(new Setting<T>(key, stored, newValue => PlayerPrefs.SetInt(key, Convert.ToInt32(newValue))));
        }

        public Setting<T> GetSetting<T>(string key)
        {
            return (Setting<T>)settings[key];
        }

        private Setting<T> Add<T>(Setting<T> setting)
        {
            settings[setting.key] = setting;
            return setting;
        }
    }
}
