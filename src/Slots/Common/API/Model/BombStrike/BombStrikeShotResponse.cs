/*
 * The outcome of one shot: the target's id, its health and total health, the time left, the coin
 * count and both bomb counts.
 */
namespace Slots.Common.API.Model.BombStrike
{
    public class BombStrikeShotResponse
    {
        public int Health { get; set; }
        public int PurchasedBombs { get; set; }
        public int RegularBombs { get; set; }
        public int SqueezyCoins { get; set; }
        public int TargetId { get; set; }
        public int TimeLeft { get; set; }
        public int TotalHealth { get; set; }
    }
}
