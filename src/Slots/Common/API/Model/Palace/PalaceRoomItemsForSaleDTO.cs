/*
 * Lists the items for sale in the room identified by RoomId.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Palace
{
    public class PalaceRoomItemsForSaleDTO
    {
        public List<PalaceRoomItemForSaleDTO> Items { get; set; }
        public int RoomId { get; set; }
    }
}
