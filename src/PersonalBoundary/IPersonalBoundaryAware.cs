using UnityEngine;

namespace Meldator.PersonalBoundary
{
    /// <summary>
    /// An item that the personal boundary measures by its transform and tells when it enters or
    /// leaves.
    /// </summary>
    public interface IPersonalBoundaryAware
    {
        Transform GetTransform();
        void EnterPersonalBoundary();
        void ExitPersonalBoundary();
    }
}
