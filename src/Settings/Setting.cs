using System;
using System.Collections.Generic;

namespace Meldator.Settings
{
    /// <summary>
    /// A value kept under a persistent key. SetValue stores the new value, then calls every
    /// callback with it before it returns.
    /// </summary>
    public class Setting<T>
    {
        public readonly string key;
        private readonly Action<T> store;
        private readonly List<Action<T>> callbacks = new List<Action<T>>();

        public T value { get; private set; }

        public Setting(string key, T value, Action<T> store)
        {
            this.key = key;
            this.value = value;
            this.store = store;
        }

        public void SetValue(T newValue)
        {
            value = newValue;
            store(newValue);
            foreach (var callback in callbacks)
            {
                callback(newValue);
            }
        }

        public void AddCallback(Action<T> callback)
        {
            callbacks.Add(callback);
        }

        public void AddCallbackAndCallNow(Action<T> callback)
        {
            AddCallback(callback);
            callback(value);
        }
    }
}
