/*
 * Maps a paytable id to its list of long prize values.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class PaytableItem
    {
        public int id { get; set; }
        public List<long> prizes { get; set; }
    }
}
