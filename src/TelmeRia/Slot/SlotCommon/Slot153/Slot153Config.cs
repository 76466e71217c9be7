/*
 * Reads slot 153's settings from one JSON object into properties that only Load can set. Load
 * first runs the slot 125 jackpot reading. It then reads the special icons, fake reels, free spins
 * progressive, bonus cash icons and both wheels, each through the NRE JSON readers with the
 * property's own value as the fallback. Because of that fallback, calling Load again with a
 * partial object changes only the keys that object holds and keeps the rest.
 */
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot153
{
    /// <summary>
    /// Settings of slot 153: its special icons, the fake reels of both modes, the free spins progressive,
    /// the cash icons of the bonus and the two wheels of the bonus game (durations in milliseconds,
    /// frequencies in turns a second). Each key is the property name in camel case; a missing key keeps
    /// the current value.
    /// </summary>
    public class Slot153Config : Slot125JackpotConfig
    {
        /// <summary>
        /// Integer settings stay 0 until a loaded object supplies their key.
        /// </summary>
        public int ScatterIconId { get; private set; }
        public int FreeSpinsWildIconId { get; private set; }
        /// <summary>
        /// Arrays start empty, not null, so code reading a config that lacks the key gets a
        /// zero-length array.
        /// </summary>
        public int[] RegularSpinFakeIcons { get; private set; } = new int[0];
        public int[] FreeSpinsFakeIcons { get; private set; } = new int[0];

        public int FreeSpinsProgressiveIconId { get; private set; }
        public int FreeSpinsProgressiveIconFakeId { get; private set; }
        /// <summary>
        /// The order in which the free spins slots are passed by the progressive icon.
        /// </summary>
        public int[] FreeSpinsSlotsPassOrder { get; private set; } = new int[0];
        public int ProgressiveIconFlyDelay { get; private set; }
        public int ProgressStepSize { get; private set; }

        public int[] BonusGameCashIcons { get; private set; } = new int[0];
        public int BonusGameCashIconsMinimumToWin { get; private set; }
        public int[] BonusGameCashIconsOnReelsCount { get; private set; } = new int[0];
        public int BonusGameWinCountingTime { get; private set; }

        public int Wheel1SectorsCount { get; private set; }
        public int Wheel1StartDuration { get; private set; }
        public int Wheel1StopDuration { get; private set; }
        public int Wheel1RotationDuration { get; private set; }
        /// <summary>
        /// Frequency is in turns a second and is a float, so fractional speeds are kept; for
        /// example, 0.5 turns the wheel once every two seconds.
        /// </summary>
        public float Wheel1RotationFrequency { get; private set; }

        public int Wheel2SectorsCount { get; private set; }
        public int Wheel2StartDuration { get; private set; }
        public int Wheel2StopDuration { get; private set; }
        public int Wheel2RotationDuration { get; private set; }
        public float Wheel2RotationFrequency { get; private set; }

        public override void Load(JObject json)
        {
            // The base call comes first, so the jackpot shift, counting delta and visible
            // character counts are read from the same object before the slot 153 keys.
            base.Load(json);

            ScatterIconId = json.ReadInt("scatterIconId", ScatterIconId);
            FreeSpinsWildIconId = json.ReadInt("freeSpinsWildIconId", FreeSpinsWildIconId);
            RegularSpinFakeIcons = json.ReadArray("regularSpinFakeIcons", RegularSpinFakeIcons);
            FreeSpinsFakeIcons = json.ReadArray("freeSpinsFakeIcons", FreeSpinsFakeIcons);

            FreeSpinsProgressiveIconId = json.ReadInt("freeSpinsProgressiveIconId", FreeSpinsProgressiveIconId);
            FreeSpinsProgressiveIconFakeId = json.ReadInt("freeSpinsProgressiveIconFakeId", FreeSpinsProgressiveIconFakeId);
            // Keeps the listed order as given, since it is the sequence in which the progressive
            // icon passes the free spins slots.
            FreeSpinsSlotsPassOrder = json.ReadArray("freeSpinsSlotsPassOrder", FreeSpinsSlotsPassOrder);
            ProgressiveIconFlyDelay = json.ReadInt("progressiveIconFlyDelay", ProgressiveIconFlyDelay);
            ProgressStepSize = json.ReadInt("progressStepSize", ProgressStepSize);

            BonusGameCashIcons = json.ReadArray("bonusGameCashIcons", BonusGameCashIcons);
            BonusGameCashIconsMinimumToWin = json.ReadInt("bonusGameCashIconsMinimumToWin", BonusGameCashIconsMinimumToWin);
            BonusGameCashIconsOnReelsCount = json.ReadArray("bonusGameCashIconsOnReelsCount", BonusGameCashIconsOnReelsCount);
            BonusGameWinCountingTime = json.ReadInt("bonusGameWinCountingTime", BonusGameWinCountingTime);

            Wheel1SectorsCount = json.ReadInt("wheel1SectorsCount", Wheel1SectorsCount);
            Wheel1StartDuration = json.ReadInt("wheel1StartDuration", Wheel1StartDuration);
            Wheel1StopDuration = json.ReadInt("wheel1StopDuration", Wheel1StopDuration);
            Wheel1RotationDuration = json.ReadInt("wheel1RotationDuration", Wheel1RotationDuration);
            // The float reader is used here rather than the integer one, so a value such as 1.5 is
            // not cut to a whole number.
            Wheel1RotationFrequency = json.ReadFloat("wheel1RotationFrequency", Wheel1RotationFrequency);

            Wheel2SectorsCount = json.ReadInt("wheel2SectorsCount", Wheel2SectorsCount);
            Wheel2StartDuration = json.ReadInt("wheel2StartDuration", Wheel2StartDuration);
            Wheel2StopDuration = json.ReadInt("wheel2StopDuration", Wheel2StopDuration);
            Wheel2RotationDuration = json.ReadInt("wheel2RotationDuration", Wheel2RotationDuration);
            // The second wheel's frequency uses the float reader as well, for the same reason as
            // the first wheel's.
            Wheel2RotationFrequency = json.ReadFloat("wheel2RotationFrequency", Wheel2RotationFrequency);
        }
    }
}
