using System;

namespace Meldator.Core
{
    /// <summary>
    /// The grabbable objects of the room: tells when one is registered, and hides them locally.
    /// </summary>
    public class GrabbableHandler : LocalHideHandler<GrabbableData>
    {
        public event Action<GrabbableData> OnGrabbableRegistered;

        public void RegisterGrabbable(GrabbableData grabbable)
        {
            OnGrabbableRegistered?.Invoke(grabbable);
        }
    }
}
