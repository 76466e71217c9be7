/*
 * Pairs an integer multiplier with a double totalBet.
 */
namespace Slots.Common.API.Model.Machine
{
    public class TotalBetMultiplierItem
    {
        public int multiplier { get; set; }
        public double totalBet { get; set; }
    }
}
