/*
 * One bingo cell, with its position, string type, integer value and a crossed flag.
 */
namespace Slots.Common.API.Model.Machine.Features
{
    public class BingoCell
    {
        public int position { get; set; }
        public string type { get; set; }
        public bool crossed { get; set; }
        public int value { get; set; }
    }
}
