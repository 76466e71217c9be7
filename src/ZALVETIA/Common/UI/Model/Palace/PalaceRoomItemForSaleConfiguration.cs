/*
 * Copies a sale item's id and group from its DTO; PalaceRoomItemsForSaleConfiguration builds one
 * per item in a room.
 */
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceRoomItemForSaleConfiguration
    {
        public int ItemId { get; set; }
        public int GroupId { get; set; }

        public PalaceRoomItemForSaleConfiguration(PalaceRoomItemForSaleDTO dto)
        {
            ItemId = dto.Id;
            GroupId = dto.Group;
        }
    }
}
