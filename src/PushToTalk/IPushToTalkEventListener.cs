/*
 * Notified when push-to-talk starts or stops letting the local player talk.
 */
namespace Meldator.SocialProtection.PushToTalk
{
    public interface IPushToTalkEventListener
    {
        void OnPushActiveStateChanged(bool isPushActive);
    }
}
