using TelmeRia.Slot.SlotCommon.Slot125.Config;

namespace TelmeRia.Slot.SlotCommon.Slot171
{
    /// <summary>
    /// Settings of slot 171: the jackpot settings its builder hands out as IJackpotConfig, read as
    /// the games built on slot 125 read them (as Slot223Config does).
    /// </summary>
    public class Slot171Config : Slot125JackpotConfig
    {
    }
}
