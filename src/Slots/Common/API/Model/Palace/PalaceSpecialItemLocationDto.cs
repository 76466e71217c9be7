/*
 * Records which RoomId holds the special item with the given Id.
 */
namespace Slots.Common.API.Model.Palace
{
    public class PalaceSpecialItemLocationDto
    {
        public int Id { get; set; }
        public int RoomId { get; set; }
    }
}
