/*
 * Reports a quest task's state: its ids, a finished flag, and long Balance, Prize and PrizePool
 * amounts.
 */
namespace Slots.Common.API.Model.Machine
{
    public class QuestInfoResponse
    {
        public long Balance { get; set; }
        public int Id { get; set; }
        public long Prize { get; set; }
        public long PrizePool { get; set; }
        public bool TaskFinished { get; set; }
        public int TaskId { get; set; }
    }
}
