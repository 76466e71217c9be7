/*
 * Extends the Slot166 configuration with four timing values read from JSON and exposes the fixed
 * mode numbers that the slot switcher compares against.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.SlotCommon.Slot166;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot170
{
    public class Slot170Config : Slot166Config, ISlot137Config, ICustomGameConfig, IJackpotConfig, ISlotSwitcherConfig
    {
        public int JackpotShiftDuration { get; private set; }

        public int JackpotCountingDelta { get; private set; }

        public int FreeSpinsStartDelay { get; private set; }

        public int RespinCounterUpdateDelay { get; private set; }

        /// <summary>
        /// The base settings load first. Each property then takes the value under its key, with the
        /// third argument as the fallback, so a document without "freeSpinsStartDelay" leaves
        /// FreeSpinsStartDelay at 700.
        /// </summary>
        public void Load(JObject json)
        {
            base.Load(json);

            JackpotShiftDuration = JsonUtils.ReadInt(json, "jackpotShiftDuration", 250);
            JackpotCountingDelta = JsonUtils.ReadInt(json, "jackpotCountingDelta", 100);
            FreeSpinsStartDelay = JsonUtils.ReadInt(json, "freeSpinsStartDelay", 700);
            RespinCounterUpdateDelay = JsonUtils.ReadInt(json, "respinCounterUpdateDelay", 1500);
        }

        /// <summary>
        /// Slot170SlotSwitcher adds the jackpot panel's show animation only when the requested mode
        /// equals this value.
        /// </summary>
        public int RegularSlotMode => 0;

        public int FreeSpinSlotMode => -1;

        public int RespinSlotMode => 1;
    }
}
