using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    /// <summary>
    /// The regular game of slot 262: its 5 by 3 grid on engine 0, its scatter and frame icons and
    /// the progressive jackpot ids.
    /// </summary>
    public class Slot262RegularConfig : ISlot262RegularConfig
    {
        public int ReelCount { get; set; } = 5;

        public int LineCount { get; set; } = 3;

        public int RegularEngineIndex { get; set; }

        public int ScatterIconId { get; set; }

        public int FrameIconId { get; set; }

        public IList<int> JackpotProgressiveIds { get; set; } = new List<int>();
    }
}
