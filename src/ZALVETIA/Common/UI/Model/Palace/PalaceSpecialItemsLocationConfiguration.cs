/*
 * Maps a special items location DTO into a list pairing each special item id with its room, one
 * entry per DTO location.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceSpecialItemsLocationConfiguration
    {
        public List<PalaceSpecialItemLocationConfiguration> SpecilaItemsConfigurations { get; set; }

        public PalaceSpecialItemsLocationConfiguration(PalaceSpecialItemsLocationDto dto)
        {
            SpecilaItemsConfigurations = dto.SpecialItemsLocations.Select(x => new PalaceSpecialItemLocationConfiguration(x)).ToList();
        }
    }

    /// <summary>
    /// Holds one special item's id and room id, copied from the DTO's Id and RoomId.
    /// </summary>
    public class PalaceSpecialItemLocationConfiguration
    {
        public int ItemId { get; set; }
        public int RoomId { get; set; }

        public PalaceSpecialItemLocationConfiguration(PalaceSpecialItemLocationDto dto)
        {
            ItemId = dto.Id;
            RoomId = dto.RoomId;
        }
    }
}
