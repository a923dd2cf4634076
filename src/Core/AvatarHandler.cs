using System;

namespace Meldator.Core
{
    /// <summary>
    /// The avatars of the other players: tells when one is ready or removed, and hides them locally.
    /// </summary>
    public class AvatarHandler : LocalHideHandler<PlayerData>
    {
        public event Action<PlayerData> OnAvatarReady;
        public event Action<PlayerData> OnAvatarRemoved;

        public void AvatarReady(PlayerData avatar)
        {
            OnAvatarReady?.Invoke(avatar);
        }

        public void RemoveAvatar(PlayerData avatar)
        {
            OnAvatarRemoved?.Invoke(avatar);
        }
    }
}
