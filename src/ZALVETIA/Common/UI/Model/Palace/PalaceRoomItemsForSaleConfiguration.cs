/*
 * Maps one room's build options DTO into its room id and a list of sale items.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceRoomItemsForSaleConfiguration
    {
        public int RoomId { get; set; }
        public IList<PalaceRoomItemForSaleConfiguration> RoomItemsForSale { get; set; }

        public PalaceRoomItemsForSaleConfiguration(PalaceRoomItemsForSaleDTO dto)
        {
            RoomId = dto.RoomId;
            // One sale item per entry in the DTO's Items, materialized once with ToList at
            // construction.
            RoomItemsForSale = dto.Items.Select(x => new PalaceRoomItemForSaleConfiguration(x)).ToList();
        }
    }
}
