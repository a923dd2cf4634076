/*
 * Adapts a GrabbableData to IPersonalBoundaryAware so the personal boundary manager can track it.
 * The grabbable's own transform is the position it exposes. Enter and exit notifications go to the
 * listener given at construction, with the grabbable attached, which lets one listener serve many
 * grabbables.
 */
using Meldator.Core;
using UnityEngine;
using Meldator.PersonalBoundary;

namespace Meldator.SocialProtection
{
    /// <summary>
    /// Internal class for handling personal boundary logic on a grabbable
    /// </summary>
    internal class PersonalBoundaryAwareGrabbable : IPersonalBoundaryAware
    {
        private readonly GrabbableData grabbable;
        private readonly IPersonalBoundaryListener<GrabbableData> listener;

        public PersonalBoundaryAwareGrabbable(GrabbableData grabbable, IPersonalBoundaryListener<GrabbableData> listener)
        {
            this.grabbable = grabbable;
            this.listener = listener;
        }

        public Transform GetTransform()
        {
            // Unlike the avatar wrapper, this uses the object's own transform with no offset to a
            // child.
            return grabbable.transform;
        }

        public void EnterPersonalBoundary()
        {
            listener.EnterPersonalBoundary(grabbable);
        }

        public void ExitPersonalBoundary()
        {
            listener.ExitPersonalBoundary(grabbable);
        }
    }
}
