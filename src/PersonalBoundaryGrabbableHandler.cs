/*
 * Hides remotely grabbed objects locally while they are inside the local player's personal
 * boundary. Start listens for grabbable registration. Each registered grabbable gets handlers on
 * its remote grab begin and end events. Grab begin wraps the object in a
 * PersonalBoundaryAwareGrabbable and registers it with the PersonalBoundaryManager. Grab end
 * unregisters it and shows it again. Only objects currently held by another player are tracked.
 */
using Meldator.PersonalBoundary;
using Meldator.Core;
using System.Collections.Generic;

namespace Meldator.SocialProtection
{
    public class PersonalBoundaryGrabbableHandler : IPersonalBoundaryListener<GrabbableData>
    {
        private const string PERSONAL_BOUNDARY_SOURCE_ID = "personal_boundary";
        
        private readonly PersonalBoundaryManager personalBoundaryManager;
        private readonly GrabbableHandler grabbableHandler;
        /// <summary>
        /// Keyed by grabbable, holding the wrapper registered with the manager; present only
        /// between a remote grab begin and its end.
        /// </summary>
        private Dictionary<GrabbableData, PersonalBoundaryAwareGrabbable> grabbableLookup = new Dictionary<GrabbableData, PersonalBoundaryAwareGrabbable>();

        public PersonalBoundaryGrabbableHandler(
            PersonalBoundaryManager personalBoundaryManager,
            GrabbableHandler grabbableHandler)
        {
            this.personalBoundaryManager = personalBoundaryManager;
            this.grabbableHandler = grabbableHandler;
        }

        public void Start()
        {
            grabbableHandler.OnGrabbableRegistered += OnGrabbableRegistered;
        }

        public void Stop()
        {
            // Unhooks registration only; handlers already attached to grabbables stay attached and
            // keep tracking grabs.
            grabbableHandler.OnGrabbableRegistered -= OnGrabbableRegistered;
        }

        public void OnGrabbableRegistered(GrabbableData grabbable)
        {
            // The lambda captures this grabbable, so each subscription adds and removes entries
            // for its own object only.
            grabbable.OnRemoteGrabBegin += (PlayerData player, RGXR_Device device) =>
            {
                // Each remote grab begins with a new wrapper. A repeat grab begin while the
                // grabbable is still tracked is ignored.
                if (grabbableLookup.ContainsKey(grabbable))
                {
                    return;
                }
                var personalBoundaryAwareGrabbable = new PersonalBoundaryAwareGrabbable(grabbable, this);
                grabbableLookup[grabbable] = personalBoundaryAwareGrabbable;
                personalBoundaryManager.AddItemEffectedByPersonalBoundaries(personalBoundaryAwareGrabbable);
            };
            grabbable.OnRemoteGrabEnd += () =>
                {
                    // A grab end with no tracked entry, such as a repeat end, does nothing.
                    if (grabbableLookup.TryGetValue(grabbable, out var personalBoundaryAwareGrabbable))
                    {
                        personalBoundaryManager.RemoveItemEffectedByPersonalBoundaries(personalBoundaryAwareGrabbable);
                        grabbableLookup.Remove(grabbable);
                        // Shows the object after unregistering. An object released while inside
                        // the boundary would otherwise stay hidden, since the manager no longer
                        // sends it an exit.
                        ExitPersonalBoundary(grabbable);
                    }
                };
        }

        public void EnterPersonalBoundary(GrabbableData grabbableThatEnteredBoundary)
        {
            grabbableHandler.HideLocally(grabbableThatEnteredBoundary, PERSONAL_BOUNDARY_SOURCE_ID);
        }

        public void ExitPersonalBoundary(GrabbableData objectThatExitedBoundary)
        {
            grabbableHandler.ShowLocally(objectThatExitedBoundary, PERSONAL_BOUNDARY_SOURCE_ID);
        }
    }
}
