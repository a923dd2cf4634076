/*
 * Builds page data from a prefab, tags it with its subsection id, and keeps controllers under
 * their section and subsection ids for later lookup. Creating a subview does not register
 * anything, so the caller must call RegisterView itself.
 */
using System.Collections.Generic;

namespace Meldator.Menus
{
    /// <summary>
    /// Creates menu pages and keeps their controllers by section and subsection id.
    /// </summary>
    public class MenuContainerViewController
    {
        private readonly Dictionary<(string, string), object> views = new Dictionary<(string, string), object>();

        public T CreateSubview<T>(MenuViewPrefab prefab, string sectionId, string subsectionId) where T : MenuViewData
        {
            // The cast throws InvalidCastException if the prefab builds a type other than T.
            var viewData = (T)prefab.Instantiate();
            viewData.tabId = subsectionId;
            return viewData;
        }

        public void RegisterView(object view, string sectionId, string subsectionId)
        {
            // Registering a pair again replaces the earlier view.
            views[(sectionId, subsectionId)] = view;
        }

        public object GetView(string sectionId, string subsectionId)
        {
            // A pair that was never registered throws KeyNotFoundException.
            return views[(sectionId, subsectionId)];
        }
    }
}
