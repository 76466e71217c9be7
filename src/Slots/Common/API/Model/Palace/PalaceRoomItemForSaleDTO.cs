/*
 * Identifies an item for sale by its integer Id and Group.
 */
namespace Slots.Common.API.Model.Palace
{
    public class PalaceRoomItemForSaleDTO
    {
        public int Group { get; set; }
        public int Id { get; set; }
    }
}
