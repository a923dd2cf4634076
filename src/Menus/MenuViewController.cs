namespace Meldator.Menus
{
    /// <summary>
    /// Base of the controllers that bind a menu page's data to the app.
    /// </summary>
    public class MenuViewController<TViewData> where TViewData : MenuViewData
    {
        protected readonly IHandMenuTracking tracking;

        public TViewData ViewData { get; }

        public MenuViewController(TViewData viewData, IHandMenuTracking tracking)
        {
            ViewData = viewData;
            this.tracking = tracking;
        }
    }
}
