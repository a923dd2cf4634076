using System;

namespace Meldator.Core
{
    /// <summary>
    /// Mutes players' voices; each mute is kept under a source key.
    /// </summary>
    public interface IMuteManager
    {
        event Action<bool> onMuteStateChangedFromButtonPress;

        void SetPlayerMuted(int actorNumber, bool muted, string sourceKey, bool broadcast);
        void SetMuteStateFromPushToTalkSetting(bool pushToTalkEnabled, string sourceKey);
    }
}
