/*
 * Pairs an integer count with a list of integer points.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class CountItem
    {
        public int count { get; set; }
        public List<int> points { get; set; }
    }
}
