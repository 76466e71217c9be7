/*
 * Returns the history items together with a sequence type whose enum has only the None member.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.TimeTravelBonus
{
    public class TtbHistoryResponse
    {
        public List<TtbHistoryItem> historyItems { get; set; }
        public TtbSequenceItemType sequenceType { get; set; }
    }
}
