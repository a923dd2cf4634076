/*
 * Receives microphone mode changes together with where the change came from.
 */
namespace Meldator.SocialProtection.PushToTalk
{
    public interface IMicrophoneModeTracking
    {
        public enum Mode { openMic, pushToTalk };
        public enum Origin { tutorial, menu };

        void OnMicrophoneModeChanged(Mode mode, Origin origin);
    }
}
