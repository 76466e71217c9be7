using TelmeRia.Slot.Slot.Slot237.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot242;

namespace TelmeRia.Slot.Slot.Slot242.Jackpot
{
    /// <summary>
    /// The counter of the respins' super jackpot: slot 237's jackpot counters for the config's super jackpot
    /// progressive ids.
    /// </summary>
    internal class Slot242SuperJackpotComponent : Slot237JackpotComponent
    {
        public Slot242SuperJackpotComponent(Slot242Config slotConfig)
            : base(slotConfig.Respins.SuperJackpotProgressiveId, slotConfig)
        {
        }
    }
}
