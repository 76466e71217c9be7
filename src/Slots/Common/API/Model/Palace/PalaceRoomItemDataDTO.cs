/*
 * Identifies a room item by its Id within an integer Group.
 */
namespace Slots.Common.API.Model.Palace
{
    public class PalaceRoomItemDataDTO
    {
        public int Group { get; set; }
        public int Id { get; set; }
    }
}
