/*
 * Holds the jackpot wheel's tunable timings (milliseconds), spin speeds and spin direction, plus
 * the table that places each jackpot and multiplier pair on a wheel sector. The wheel controller
 * reads WheelStopToWinDelay to decide how long the stopped wheel stays on screen before the popup
 * closes.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Wheel;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Wheel;

namespace TelmeRia.Slot.Slot.Slot288.Wheel
{
    /// <summary>
    /// Durations are in milliseconds, given they are passed straight to the game timer wait.
    /// </summary>
    public class Slot288WheelConfig : IWheelConfig
    {
        /// <summary>
        /// Has no initializer, so it starts at 0 ms unless it is set.
        /// </summary>
        public int PreIdleAccelerateDuration { get; set; }
        public int WheelStopToWinDelay { get; set; } = 3000;
        public int AccelerateDuration { get; set; } = 1300;
        public int RotationDuration { get; set; } = 500;
        public int DecelerateDuration { get; set; } = 1500;
        /// <summary>
        /// At 0.8 rotations per second, a full turn takes 1.25 s, which is 288 degrees per second.
        /// </summary>
        public float RotationsPerSecond { get; set; } = 0.8f;
        public float StopDistance { get; set; } = 0.5f;
        public WheelDirection Direction { get; set; } = WheelDirection.Right;
        public float DecelerationFactor { get; set; } = 0.25f;
        /// <summary>
        /// At 0.6 rotations per second, a full turn takes about 1.67 s, which is slower than the
        /// 0.8 set in RotationsPerSecond.
        /// </summary>
        public float IdleRotationsPerSecond { get; set; } = 0.6f;
        public int WinAnimationDuration { get; set; } = 2000;

        /// <summary>
        /// Each jackpot and multiplier pair must appear exactly once; the facade picks the first
        /// match and throws when none exists. Example: jackpot 2 with multiplier 3 lands on sector
        /// 8.
        /// </summary>
        public IList<Slot288WheelSectorItem> JackpotWheelSectors { get; set; } = new List<Slot288WheelSectorItem>
        {
            new Slot288WheelSectorItem
            {
                // The twelve entries are listed in SectorIndex order, so an entry's list position
                // equals its sector. Jackpot ids 0 to 3 combined with multipliers 1 to 3 give
                // exactly 12 pairs, and this table uses each pair once to fill sectors 0 to 11.
                // For example, jackpot 0 sits on sectors 4, 7 and 6 for multipliers 1, 2 and 3.
                SectorIndex = 0,
                JackpotId = 3,
                MultiplierId = 1
            },
            new Slot288WheelSectorItem
            {
                SectorIndex = 1,
                JackpotId = 2,
                MultiplierId = 2
            },
            new Slot288WheelSectorItem
            {
                SectorIndex = 2,
                JackpotId = 1,
                MultiplierId = 1
            },
            new Slot288WheelSectorItem
            {
                SectorIndex = 3,
                JackpotId = 3,
                MultiplierId = 3
            },
            new Slot288WheelSectorItem
            {
                SectorIndex = 4,
                JackpotId = 0,
                MultiplierId = 1
            },
            new Slot288WheelSectorItem
            {
                SectorIndex = 5,
                JackpotId = 1,
                MultiplierId = 2
            },
            new Slot288WheelSectorItem
            {
                SectorIndex = 6,
                JackpotId = 0,
                MultiplierId = 3
            },
            new Slot288WheelSectorItem
            {
                SectorIndex = 7,
                JackpotId = 0,
                MultiplierId = 2
            },
            new Slot288WheelSectorItem
            {
                SectorIndex = 8,
                JackpotId = 2,
                MultiplierId = 3
            },
            new Slot288WheelSectorItem
            {
                SectorIndex = 9,
                JackpotId = 1,
                MultiplierId = 3
            },
            new Slot288WheelSectorItem
            {
                SectorIndex = 10,
                JackpotId = 3,
                MultiplierId = 2
            },
            new Slot288WheelSectorItem
            {
                SectorIndex = 11,
                JackpotId = 2,
                MultiplierId = 1
            }
        };
    }
}
