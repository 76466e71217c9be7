using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.Jackpot
{
    /// <summary>
    /// Which jackpot each panel place shows, and the scene node of each jackpot.
    /// </summary>
    public class Slot273JackpotPanelConfig : ISlot273JackpotPanelConfig
    {
        public IList<int> JackpotPanelMap { get; set; } = new List<int>();

        public IList<string> JackpotNodeIDs { get; set; } = new List<string>();
    }
}
