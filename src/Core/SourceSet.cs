/*
 * Maps each item to the set of source ids that currently mark it, and treats the item as marked
 * while that set is not empty, so separate sources can hide or mute the same item without undoing
 * each other.
 */
using System.Collections.Generic;

namespace Meldator.Core
{
    /// <summary>
    /// Marks items by source: an item stays marked while any source marks it.
    /// </summary>
    public class SourceSet<T>
    {
        private readonly Dictionary<T, HashSet<string>> sources = new Dictionary<T, HashSet<string>>();

        public void Set(T item, string sourceId, bool isSet)
        {
            // The first Set for an item creates its entry, even when isSet is false.
            if (!sources.TryGetValue(item, out var itemSources))
            {
                itemSources = new HashSet<string>();
                sources[item] = itemSources;
            }
            // Marking twice under one source and unmarking once clears that source, because
            // HashSet ignores the duplicate Add.
            if (isSet)
            {
                itemSources.Add(sourceId);
            }
            else
            {
                itemSources.Remove(sourceId);
            }
        }

        public bool IsSet(T item)
        {
            // An item that was never set, or whose sources were all removed, reads as unmarked.
            return sources.TryGetValue(item, out var itemSources) && itemSources.Count > 0;
        }
    }
}
