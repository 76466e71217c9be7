/*
 * Describes a super stack: its lead icon id, its list of positions, and a multiplier with a
 * withMultiplier flag.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class SuperStack
    {
        public int leadIconId { get; set; }
        public int multiplier { get; set; }
        public List<int> positions { get; set; }
        public bool withMultiplier { get; set; }
    }
}
