/*
 * Pairs a jackpot's integer Id with its long Value.
 */
namespace Slots.Common.API.Model.Machine.Jackpot
{
    public class JackpotItemMessage
    {
        public int Id { get; set; }
        public long Value { get; set; }
    }
}
