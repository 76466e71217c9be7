/*
 * Holds one game's bonus wheel and lock-it-link settings and implements the custom-game and
 * jackpot config interfaces. Load reads three sections under PascalCase keys, and the private
 * factory methods supply each section's default. Four timing values are fixed at construction and
 * are not read from JSON.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.Wheel;
using TelmeRia.Slot.Components.LockItLink.Config;
using TelmeRia.Slot.Components.LockItLink.Rect;
using TelmeRia.Slot.Wheel;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Wheel;
using TelmeRia.Slot.Wheel.CustomConfig;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot190
{
    public class Slot190Config : ICustomGameConfig, IJackpotConfig
    {
        public IList<Slot190WheelSectorItem> BonusWheelSectorConfig { get; private set; }

        public Slot190WheelConfig BonusWheelConfig { get; private set; }
        
        public RectLockItLinkConfig LockItLinkConfig { get; private set; }

        /// <summary>
        /// These four timings have no setter and Load never assigns them, so they always keep their
        /// initial values.
        /// </summary>
        public int JackpotShiftDuration { get; } = 100;

        public int JackpotCountingDelta { get; } = 300;

        public int AfterBonusWinWaitDuration { get; } = 1000;

        public int ProgressParticleMoveDuration { get; } = 500;

        public void Load(JObject json)
        {
            // ToList turns the array from ReadArray into a List for the IList property; the
            // factory's default is an empty sector array.
            BonusWheelSectorConfig = json.ReadArray<Slot190WheelSectorItem>("BonusWheelSectorConfig", () => new Slot190WheelSectorItem[0]).ToList();
            BonusWheelConfig = json.ReadObject("BonusWheelConfig", CreateDefaultWheelConfig);
            LockItLinkConfig = json.ReadObject("LockItLinkConfig", CreateDefault);
        }
        
        /// <summary>
        /// Default lock-it-link settings: an empty fake reel list, size limits Size(1, 3) and
        /// Size(2, 2), and overlay durations 800, 600 and 500.
        /// </summary>
        private RectLockItLinkConfig CreateDefault()
        {
            return new RectLockItLinkConfig
            {
                RespinBonusGameFakeReels = new List<RectFakeReelItem>(),
                MaxWinSize = new Size(1, 3),
                MinBonusSize = new Size(2, 2),
                SynchronizeOverlayDuration = 800,
                WinEffectOverlayDuration = 600,
                WinBonusEffectOverlayDuration = 500
            };
        }

        /// <summary>
        /// Default wheel: accelerate, rotate and decelerate phases of 1000, 2000 and 1000, one
        /// rotation per second turning right, stop distance 0.5, and sectors 20, 21 and 22 listed
        /// as dual jackpot.
        /// </summary>
        private Slot190WheelConfig CreateDefaultWheelConfig()
        {
            return new Slot190WheelConfig
            {
                AccelerateDuration = 1000,
                RotationDuration = 2000,
                DecelerateDuration = 1000,
                RotationsPerSecond = 1f,
                Direction = WheelDirection.Right,
                StopDistance = 0.5f,
                DualJackpotSectors = new List<int>{20,21,22}
            };
        }
    }

    /// <summary>
    /// Extends the shared wheel settings with a list of dual-jackpot sector values.
    /// </summary>
    public class Slot190WheelConfig : WheelConfig
    {
        public IList<int> DualJackpotSectors { get; set; }
    }

    /// <summary>
    /// Adds a jackpot id to each sector entry read into BonusWheelSectorConfig.
    /// </summary>
    public class Slot190WheelSectorItem : WheelCellSectorItemInfo
    {
        public int JackpotId { get; set; }
    }
}
