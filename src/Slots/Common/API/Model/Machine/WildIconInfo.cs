/*
 * Lists wild icon ids as integers.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class WildIconInfo
    {
        public List<int> wildIds { get; set; }
    }
}
