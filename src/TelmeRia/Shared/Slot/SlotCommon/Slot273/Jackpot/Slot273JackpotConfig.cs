using TelmeRia.Slot.SlotCommon.Slot125.Config;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.Jackpot
{
    /// <summary>
    /// How the jackpot panel of slot 273 counts its values.
    /// </summary>
    public class Slot273JackpotConfig : IJackpotConfig
    {
        public int JackpotShiftDuration { get; set; } = 100;

        public int JackpotCountingDelta { get; set; } = 300;
    }
}
