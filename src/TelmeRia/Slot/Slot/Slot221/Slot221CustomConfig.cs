/*
 * Fills the game's custom settings from a JSON object in Load, using the given fallbacks (a
 * default wheel config, 2000 ms, or null) when a key gives no value. Cash-icon progress ids are
 * cut down to keys that also appear among the cash icon ids. The filtering step calls Where on the
 * progress-id map and Contains on CashIconIds, so Load expects both "CashIconsProgressiveIds" and
 * "CashIcons" to yield values. The other properties are plain reads that consumers use through the
 * implemented config interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Slot.Slot221.Wheel;
using TelmeRia.Slot.Components.LandingAnimator;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221CustomConfig : ICustomGameConfig, ISlot221CashIconConfig, ICashIconConfig, ILandingIconsConfig,
        ISlot221JackpotConfig, ISlot221BonusConfig, ISlot221LowIconsConfig
    {
        public Slot221WheelConfig WheelConfig { get; private set; }
        public int WheelWinDelay { get; private set; }
        public IList<int> CashIconIds { get; private set; }
        public IList<int> BonusIconIds { get; private set; }
        public IList<int> LowIcons { get; private set; }

        /// <summary>
        /// Load never assigns this, so it always stays at 500.
        /// </summary>
        public int AfterBonusDelay { get; private set; } = 500;

        public IDictionary<int, int> CashIconsProgressIds { get; private set; }
        
        /// <summary>
        /// Fixed at 15 and not read from JSON.
        /// </summary>
        public int InactiveCashIconIdDuplicateInterval => 15;

        private IDictionary<int, int> _cashIconsProgressIds;

        public IDictionary<int, int> JackpotIconsProgressIds { get; private set; }
        
        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; set; }

        public void Load(JObject json)
        {
            WheelConfig = JsonUtils.ReadObject(json, "BonusWheelConfig", () => new Slot221WheelConfig());
            WheelWinDelay = JsonUtils.ReadInt(json, "WheelWinDelay", 2000);
            CashIconIds = JsonUtils.ReadArray<int>(json, "CashIcons", (int[]) null);

            JackpotIconsProgressIds =
                JsonUtils.ReadDictionary<int, int>(json, "JackpotIconsProgressIds", null);
            
            // The raw map is kept only in this private field; consumers see the filtered copy.
            _cashIconsProgressIds = JsonUtils.ReadDictionary<int, int>(json, "CashIconsProgressiveIds", null);
            // Example: CashIcons [10, 11] with progress ids {10: 1, 12: 3} gives {10: 1}; entries
            // for ids not listed as cash icons are dropped.
            CashIconsProgressIds = _cashIconsProgressIds
                .Where(kvp => CashIconIds.Contains(kvp.Key))
                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                
            LandingIcons = JsonUtils.ReadDictionary<LandingIconType, IList<int>>(json, "LandingIcons", null);
            BonusIconIds = JsonUtils.ReadArray<int>(json, "BonusIcons", (int[]) null);
            LowIcons = JsonUtils.ReadArray<int>(json, "LowIcons", (int[]) null);
        }
    }
}
