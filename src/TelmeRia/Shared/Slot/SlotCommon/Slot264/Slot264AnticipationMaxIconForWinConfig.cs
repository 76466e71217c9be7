using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotCommon.Slot222.Config;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot264
{
    /// <summary>
    /// Per-entry limits for anticipation by icon count; none by default.
    /// </summary>
    public class Slot264AnticipationMaxIconForWinConfig : ISlot222AnticipationMaxIconForWinConfig
    {
        public IList<int> AnticipationMaxIconForWin { get; set; } = new List<int>();
    }
}
