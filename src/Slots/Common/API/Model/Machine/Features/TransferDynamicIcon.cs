using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Features
{
    /// <summary>
    /// A "TRANSFER_DYNAMIC_ICON" feature value: the dynamic icon moved onto the game field and the
    /// icon ids combined in it (one id for a single jackpot, two for a two-part combination).
    /// </summary>
    public class TransferDynamicIcon
    {
        public DynamicIcon DynamicIcon { get; set; }
        public List<int> CombinedIconsIds { get; set; }
    }
}
