/*
 * Pairs one spreadIcon with its iconsToSpread list of target icons.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Features
{
    public class SpreadIconsItem
    {
        public List<SpreadIcon> iconsToSpread { get; set; }
        public SpreadIcon spreadIcon { get; set; }
    }
}
