/*
 * Records one random bingo event by its string type, with a list of positions and a progress
 * value.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Features
{
    public class BingoEventMessage
    {
        public IList<int> positions { get; set; }
        public int progress { get; set; }
        public string randomEventType { get; set; }
    }
}
