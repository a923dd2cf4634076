/*
 * Adapts a PlayerData to IPersonalBoundaryAware for the personal boundary manager. The avatar's
 * head transform is the position it exposes. Enter and exit notifications go to the listener given
 * at construction, with the avatar attached, so the listener knows which avatar to hide or show.
 */
using Meldator.Core;
using Meldator.PersonalBoundary;
using UnityEngine;

namespace Meldator.SocialProtection
{
    /// <summary>
    /// Internal class for handling personal boundary logic on a Avatar.
    /// </summary>
    internal class PersonalBoundaryAwareAvatar : IPersonalBoundaryAware
    {
        private readonly PlayerData avatar;
        private readonly IPersonalBoundaryListener<PlayerData> listener;

        public PersonalBoundaryAwareAvatar(PlayerData avatar, IPersonalBoundaryListener<PlayerData> listener)
        {
            this.avatar = avatar;
            this.listener = listener;
        }

        public Transform GetTransform()
        {
            // The head transform, not the avatar root, is what the boundary manager receives for
            // this avatar.
            return avatar.avatarHead;
        }

        public void EnterPersonalBoundary()
        {
            listener.EnterPersonalBoundary(avatar);
        }

        public void ExitPersonalBoundary()
        {
            listener.ExitPersonalBoundary(avatar);
        }
    }
}
