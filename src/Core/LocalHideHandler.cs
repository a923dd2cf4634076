namespace Meldator.Core
{
    /// <summary>
    /// Hides items on this client only. An item stays hidden while any source hides it, so a show
    /// under one source leaves another source's hide in place.
    /// </summary>
    public class LocalHideHandler<T>
    {
        private readonly SourceSet<T> hidden = new SourceSet<T>();

        public void HideLocally(T item, string sourceId)
        {
            hidden.Set(item, sourceId, true);
        }

        public void ShowLocally(T item, string sourceId)
        {
            hidden.Set(item, sourceId, false);
        }

        public bool IsHiddenLocally(T item)
        {
            return hidden.IsSet(item);
        }
    }
}
