namespace Meldator.SocialProtection.PushToTalk
{
    /// <summary>
    /// Reads controller button state directly from MeldatorXR.
    /// </summary>
    public class MeldatorXRControllerButtonHandler : IControllerButtonHandler
    {
        public bool IsButtonPressed(RGXR_Device controllerDevice, RGXR_Bool buttonIndex)
        {
            return MeldatorXR.GetDeviceBool(controllerDevice, buttonIndex);
        }
    }
}
