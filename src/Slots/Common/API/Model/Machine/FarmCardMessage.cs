/*
 * Describes one card: its id, price and progress, a prize given as a string type with an integer
 * value, and a ComplexPrice list of currency amounts.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class FarmCardMessage
    {
        public int CardId { get; set; }
        public int CardPrice { get; set; }
        public int CardProgress { get; set; }
        public string PrizeType { get; set; }
        public int PrizeValue { get; set; }
        public List<Currency> ComplexPrice { get; set; }
    }
}
