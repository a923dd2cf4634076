using System;
using UnityEngine;

namespace Meldator.Core
{
    /// <summary>
    /// An object that players can grab; the network raises its events when another player takes
    /// or lets go of it.
    /// </summary>
    public class GrabbableData
    {
        public Transform transform;

        public event Action<PlayerData, RGXR_Device> OnRemoteGrabBegin;
        public event Action OnRemoteGrabEnd;

        public void RemoteGrabBegin(PlayerData player, RGXR_Device device)
        {
            OnRemoteGrabBegin?.Invoke(player, device);
        }

        public void RemoteGrabEnd()
        {
            OnRemoteGrabEnd?.Invoke();
        }
    }
}
