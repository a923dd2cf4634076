using System.Collections.Generic;

namespace Meldator.Menus
{
    /// <summary>
    /// The list of categories that a menu section shows.
    /// </summary>
    public class CategoryViewController
    {
        public readonly List<MenuSectionInfo> categories = new List<MenuSectionInfo>();

        public void AddCategory(MenuSectionInfo category)
        {
            categories.Add(category);
        }
    }
}
