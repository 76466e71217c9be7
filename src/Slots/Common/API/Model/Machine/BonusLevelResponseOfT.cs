/*
 * Adds a typed list of prize messages, each of which must implement IBonusPrizeMessage.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class BonusLevelResponse<T> : BonusLevelResponse where T : IBonusPrizeMessage
    {
        public List<T> bonusPrizeMessages { get; set; }
    }
}
