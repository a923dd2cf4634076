using UnityEngine;

namespace Meldator.Core
{
    /// <summary>
    /// A player in the room, with the transform of their avatar's head.
    /// </summary>
    public class PlayerData
    {
        public Transform avatarHead;
    }
}
