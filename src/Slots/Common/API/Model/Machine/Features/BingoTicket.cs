/*
 * Describes a bingo ticket: its cells, the events recorded for it, a multiplier and an average bet
 * as doubles, and state and type strings whose allowed values are not fixed here.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Features
{
    public class BingoTicket
    {
        public double averageBet { get; set; }
        public List<BingoEventMessage> bingoEventMessages { get; set; }
        public List<BingoCell> cells { get; set; }
        public double multiplier { get; set; }
        public string ticketState { get; set; }
        public string ticketType { get; set; }
    }
}
