using TelmeRia.Slot.SlotCommon.Slot125.Config;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot264
{
    /// <summary>
    /// How the jackpot panel of slot 264 counts its values.
    /// </summary>
    public class Slot264JackpotPanelConfig : IJackpotConfig
    {
        public int JackpotShiftDuration { get; set; } = 100;

        public int JackpotCountingDelta { get; set; } = 300;
    }
}
