/*
 * A board game prize: its type as text and its value as an integer.
 */
namespace Slots.Common.API.Model.Machine
{
    public class BoardGameMessage
    {
        public string PrizeType { get; set; }
        public int PrizeValue { get; set; }
    }
}
