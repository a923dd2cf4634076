namespace Meldator.Menus
{
    /// <summary>
    /// A section or subsection of the menu, known by its id.
    /// </summary>
    public class MenuSectionInfo
    {
        public string id;
    }
}
