using System;

namespace Meldator.Menus
{
    /// <summary>
    /// A menu page as it is built: each instance is a new copy of its view data.
    /// </summary>
    public class MenuViewPrefab
    {
        private readonly Func<MenuViewData> create;

        public MenuViewPrefab(Func<MenuViewData> create)
        {
            this.create = create;
        }

        public MenuViewData Instantiate()
        {
            return create();
        }
    }
}
