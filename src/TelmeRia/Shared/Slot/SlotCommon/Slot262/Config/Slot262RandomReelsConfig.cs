using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    /// <summary>
    /// The icons random reels are drawn from in the regular game and in respins.
    /// </summary>
    public class Slot262RandomReelsConfig : ISlot262RandomReelsConfig
    {
        public IList<int> RegularIconsIds { get; set; } = new List<int>();

        public IList<int> RespinIconsIds { get; set; } = new List<int>();
    }
}
