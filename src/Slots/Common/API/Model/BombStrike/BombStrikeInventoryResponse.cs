/*
 * Bomb stock and timers for the bomb strike game, with regular and purchased bombs counted
 * separately, and a bomb capacity.
 */
namespace Slots.Common.API.Model.BombStrike
{
    public class BombStrikeInventoryResponse
    {
        public int BombCapacity { get; set; }
        public long DoubleBombsTime { get; set; }
        public long GameTime { get; set; }
        public int PurchasedBombs { get; set; }
        public int RegularBombs { get; set; }
    }
}
