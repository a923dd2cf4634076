using System;

namespace Meldator.Core
{
    /// <summary>
    /// A player is muted while any source mutes them. The local player's mute button toggles their
    /// mute and raises onMuteStateChangedFromButtonPress.
    /// </summary>
    public class MuteManager : IMuteManager
    {
        public const string MuteButtonSourceKey = "MuteButton";

        private readonly int localPlayerActorNumber;
        private readonly SourceSet<int> mutingSources = new SourceSet<int>();

        public event Action<bool> onMuteStateChangedFromButtonPress;

        public MuteManager(int localPlayerActorNumber)
        {
            this.localPlayerActorNumber = localPlayerActorNumber;
        }

        /// <summary>
        /// Broadcasting would tell the other players over the network, which this client leaves out.
        /// </summary>
        public void SetPlayerMuted(int actorNumber, bool muted, string sourceKey, bool broadcast)
        {
            mutingSources.Set(actorNumber, sourceKey, muted);
        }

        /// <summary>
        /// With push-to-talk on, the local player is muted under sourceKey, which takes over from
        /// a mute by the button; with it off, the mute under sourceKey is lifted.
        /// </summary>
        public void SetMuteStateFromPushToTalkSetting(bool pushToTalkEnabled, string sourceKey)
        {
            if (pushToTalkEnabled)
            {
                SetPlayerMuted(localPlayerActorNumber, false, MuteButtonSourceKey, broadcast: false);
            }
            SetPlayerMuted(localPlayerActorNumber, pushToTalkEnabled, sourceKey, broadcast: false);
        }

        public bool IsPlayerMuted(int actorNumber)
        {
            return mutingSources.IsSet(actorNumber);
        }

        /// <summary>
        /// Unmuting lifts only the button's own mute; another source's mute stays in force.
        /// </summary>
        public void PressMuteButton()
        {
            var isMuted = !IsPlayerMuted(localPlayerActorNumber);
            SetPlayerMuted(localPlayerActorNumber, isMuted, MuteButtonSourceKey, broadcast: false);
            onMuteStateChangedFromButtonPress?.Invoke(isMuted);
        }
    }
}
