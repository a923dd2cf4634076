/*
 * Hides other players' avatars locally while they are inside the local player's personal boundary
 * and shows them again when they leave. Start subscribes to the avatar handler's ready and removed
 * events. Each ready avatar is wrapped in a PersonalBoundaryAwareAvatar that calls back into this
 * handler, stored in avatarLookup and registered with the PersonalBoundaryManager. Removal
 * unregisters and forgets that same wrapper. Hide and show calls carry a fixed source id string,
 * so this handler's requests are tagged apart from any other caller of HideLocally and
 * ShowLocally.
 */
using Meldator.Core;
using Meldator.PersonalBoundary;
using System.Collections.Generic;

namespace Meldator.SocialProtection
{
    public class PersonalBoundaryAvatarsHandler : IPersonalBoundaryListener<PlayerData>
    {
        private const string PERSONAL_BOUNDARY_SOURCE_ID = "personal_boundary";
        
        private readonly PersonalBoundaryManager personalBoundaryManager;
        private readonly AvatarHandler avatarHandler;
        /// <summary>
        /// Keeps the exact wrapper given to the manager, because removal must pass the same
        /// instance back. Entries are not cleared by Stop.
        /// </summary>
        private Dictionary<PlayerData, PersonalBoundaryAwareAvatar> avatarLookup = new Dictionary<PlayerData, PersonalBoundaryAwareAvatar>();

        public PersonalBoundaryAvatarsHandler(
            PersonalBoundaryManager personalBoundaryManager,
            AvatarHandler avatarHandler)
        {
            this.personalBoundaryManager = personalBoundaryManager;
            this.avatarHandler = avatarHandler;
        }

        public void Start()
        {
            // Avatars that became ready before Start are never seen, so Start has to run before
            // avatars arrive.
            avatarHandler.OnAvatarReady += OnAvatarReady;
            avatarHandler.OnAvatarRemoved += OnAvatarRemoved;
        }

        public void Stop()
        {
            avatarHandler.OnAvatarReady -= OnAvatarReady;
            avatarHandler.OnAvatarRemoved -= OnAvatarRemoved;
        }

        private void OnAvatarReady(PlayerData avatar)
        {
            // Each ready avatar gets a fresh wrapper. A repeat ready event for an avatar that is
            // still tracked is ignored.
            if (avatarLookup.ContainsKey(avatar))
            {
                return;
            }
            var personalBoundaryAwareAvatar = new PersonalBoundaryAwareAvatar(avatar, this);
            avatarLookup[avatar] = personalBoundaryAwareAvatar;
            personalBoundaryManager.AddItemEffectedByPersonalBoundaries(personalBoundaryAwareAvatar);
        }

        private void OnAvatarRemoved(PlayerData avatar)
        {
            if (avatarLookup.TryGetValue(avatar, out var personalBoundaryAwareAvatar))
            {
                // Unregisters before forgetting the entry, so the manager stops reporting enter
                // and exit for this avatar.
                personalBoundaryManager.RemoveItemEffectedByPersonalBoundaries(personalBoundaryAwareAvatar);
                avatarLookup.Remove(avatar);
            }
        }

        /// <summary>
        /// Reached through the wrapper's listener when the manager reports the avatar inside the
        /// boundary.
        /// </summary>
        public void EnterPersonalBoundary(PlayerData avatarThatEnteredBoundary)
        {
            avatarHandler.HideLocally(avatarThatEnteredBoundary, PERSONAL_BOUNDARY_SOURCE_ID);
        }

        public void ExitPersonalBoundary(PlayerData objectThatExitedBoundary)
        {
            avatarHandler.ShowLocally(objectThatExitedBoundary, PERSONAL_BOUNDARY_SOURCE_ID);
        }
    }
}
