/*
 * Lets push-to-talk poll whether a given controller button is held.
 */
namespace Meldator.SocialProtection.PushToTalk
{
    public interface IControllerButtonHandler
    {
        bool IsButtonPressed(RGXR_Device controllerDevice, RGXR_Bool buttonIndex);
    }
}
