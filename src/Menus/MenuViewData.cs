namespace Meldator.Menus
{
    /// <summary>
    /// The data of one menu page; tabId is the id of the subsection that shows it.
    /// </summary>
    public class MenuViewData
    {
        public string tabId;
    }
}
