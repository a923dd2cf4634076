namespace Meldator.Menus
{
    /// <summary>
    /// The app's analytics for the hand menu.
    /// </summary>
    public interface IHandMenuTracking
    {
        void HandMenuSettingsChanged(string tabId, string setting, string value);
    }
}
