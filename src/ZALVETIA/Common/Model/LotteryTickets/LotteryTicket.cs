/*
 * Mutable holder for a single ticket value.
 */
namespace ZALVETIA.Common.Model.LotteryTickets
{
    public class LotteryTicket
    {
        public long Value { get; set; }
    }
}
