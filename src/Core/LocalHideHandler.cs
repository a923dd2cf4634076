using System.Collections.Generic;

namespace Meldator.Core
{
    /// <summary>
    /// Hides items on this client only. An item stays hidden while any source hides it, so a show
    /// under one source leaves another source's hide in place.
    /// </summary>
    public class LocalHideHandler<T>
    {
        private readonly Dictionary<T, HashSet<string>> hidingSources = new Dictionary<T, HashSet<string>>();

        public void HideLocally(T item, string sourceId)
        {
            if (!hidingSources.TryGetValue(item, out var sources))
            {
                sources = new HashSet<string>();
                hidingSources[item] = sources;
            }
            sources.Add(sourceId);
        }

        public void ShowLocally(T item, string sourceId)
        {
            if (hidingSources.TryGetValue(item, out var sources) && sources.Remove(sourceId) && sources.Count == 0)
            {
                hidingSources.Remove(item);
            }
        }

        public bool IsHiddenLocally(T item)
        {
            return hidingSources.ContainsKey(item);
        }
    }
}
