/*
 * Holds one win line: its id, its icons, and a scatter flag.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class WinLineResult
    {
        public List<int> icons { get; set; }
        public int lineId { get; set; }
        public bool scatter { get; set; }
    }
}
