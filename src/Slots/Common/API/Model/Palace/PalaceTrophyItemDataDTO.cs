/*
 * Holds a trophy item's Id and integer Position.
 */
namespace Slots.Common.API.Model.Palace
{
    public class PalaceTrophyItemDataDTO
    {
        public int Id { get; set; }
        public int Position { get; set; }
    }
}
