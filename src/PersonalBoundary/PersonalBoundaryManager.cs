using System.Collections.Generic;
using UnityEngine;

namespace Meldator.PersonalBoundary
{
    /// <summary>
    /// Each frame, tells each tracked item once when it comes nearer the local player's head than
    /// the range, and once when it leaves or the boundary is turned off.
    /// </summary>
    public class PersonalBoundaryManager
    {
        private readonly PersonalBoundrySettings settings;
        private readonly Transform localPlayerHead;
        private readonly List<IPersonalBoundaryAware> items = new List<IPersonalBoundaryAware>();
        private readonly HashSet<IPersonalBoundaryAware> itemsInside = new HashSet<IPersonalBoundaryAware>();

        public PersonalBoundaryManager(PersonalBoundrySettings settings, Transform localPlayerHead)
        {
            this.settings = settings;
            this.localPlayerHead = localPlayerHead;
        }

        public void AddItemEffectedByPersonalBoundaries(IPersonalBoundaryAware item)
        {
            items.Add(item);
        }

        /// <summary>
        /// Untracks the item without telling it that it left.
        /// </summary>
        public void RemoveItemEffectedByPersonalBoundaries(IPersonalBoundaryAware item)
        {
            items.Remove(item);
            itemsInside.Remove(item);
        }

        public void Tick()
        {
            foreach (var item in items)
            {
                var isInside = settings.enabled
                    && Vector3.Distance(item.GetTransform().position, localPlayerHead.position) < settings.range;
                if (isInside && itemsInside.Add(item))
                {
                    item.EnterPersonalBoundary();
                }
                else if (!isInside && itemsInside.Remove(item))
                {
                    item.ExitPersonalBoundary();
                }
            }
        }
    }
}
