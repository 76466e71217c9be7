using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.SlotCommon.Slot231.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot166
{
    /// <summary>
    /// Settings of slot 166 and its bonus games (Slot170's config builds on it): the durations, in
    /// milliseconds, that MiniGame166 reads, and its wheel (sector count and spin timings, as slot 231's wheels), and the wheels
    /// of its progressive bonus (ProgressiveMiniGame166). Each key is the property name in camel case; a missing key
    /// keeps the current value.
    /// </summary>
    public class Slot166Config : ICustomGameConfig
    {
        public int IconHideDuration { get; private set; }
        public int FlyCoinsDuration { get; private set; }
        public int FlyJackpotDuration { get; private set; }
        public int WheelStopDelay { get; private set; }
        public Slot231WheelConfig BonusWheel { get; private set; }
        public WheelConfig[] ProgressBonusWheels { get; private set; } = new WheelConfig[0];

        public void Load(JObject json)
        {
            IconHideDuration = json.ReadInt("iconHideDuration", IconHideDuration);
            FlyCoinsDuration = json.ReadInt("flyCoinsDuration", FlyCoinsDuration);
            FlyJackpotDuration = json.ReadInt("flyJackpotDuration", FlyJackpotDuration);
            WheelStopDelay = json.ReadInt("wheelStopDelay", WheelStopDelay);
            BonusWheel = json.ReadObject("bonusWheel", () => BonusWheel);
            ProgressBonusWheels = json.ReadArray("progressBonusWheels", () => ProgressBonusWheels);
        }
    }
}
