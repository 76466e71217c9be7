/*
 * Wraps the list of special item locations.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Palace
{
    public class PalaceSpecialItemsLocationDto
    {
        public List<PalaceSpecialItemLocationDto> SpecialItemsLocations { get; set; }
    }
}
