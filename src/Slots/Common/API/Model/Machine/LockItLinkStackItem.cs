/*
 * Groups a list of positions with a double reward.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class LockItLinkStackItem
    {
        public List<int> positions { get; set; }
        public double reward { get; set; }
    }
}
