/*
 * Holds this slot's settings for the scatter/wild icon, wheel sectors, delays, four wheel configs,
 * jackpot counters, landing icons and anticipation limits, all filled from JSON by Load. One
 * instance serves as each of the config interfaces it implements, so consumers asking for
 * IJackpotConfig, ILandingIconsConfig or IWheelOfFortuneConfig get the same values.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.SlotCommon.Slot222.Config;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using TelmeRia.Slot.Slot.Slot263.Jackpot;
using TelmeRia.Slot.Slot.Slot263.Scatter;
using TelmeRia.Slot.Slot.Slot263.Wheel;
using Newtonsoft.Json.Linq;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using JsonUtils = TelmeRia.Shared.Slot.Config.NRE.JsonUtils;

namespace TelmeRia.Slot.Slot.Slot263
{
    public class Slot263Config :
        ICustomGameConfig,
        ILandingIconsConfig,
        IJackpotConfig,
        ISlot263JackpotConfig,
        IWheelOfFortuneConfig
    {
        /// <summary>
        /// Иконка началась бесплатных игр и wheel fortune
        /// </summary>
        public int ScatterWildIconId { get; private set; }

        /// <summary>
        /// ид сектора бесплатных игр
        /// </summary>
        public int WildSpinsSectorId { get; private set; }

        /// <summary>
        /// ид сектора мультипликации
        /// </summary>
        public int MultiplierSectorId { get; private set; }

        /// <summary>
        /// задержка перед выводом окна выигрыша бесплатных игр
        /// </summary>
        public int BeforeWinDelay { get; private set; }

        //задержка перед остановкой колеса
        public int BeforeSectorChangeDelay { get; private set; }

        /// <summary>
        /// конфиг wheel of fortune
        /// </summary>
        public Slot263WheelConfig InnerWheelConfig { get; private set; }

        public Slot263WheelConfig OuterWheelConfig { get; private set; }
        public Slot263WheelConfig InstantWheelConfig { get; private set; }
        
        /// <summary>
        /// Unlike the other wheel configs this property has a public setter, so code outside the
        /// class can replace what Load assigned.
        /// </summary>
        public Slot263WheelConfig WheelOfFortuneConfig { get; set; }

        /// <summary>
        /// A public field filled at construction, which Load never touches; it maps prize ids 0 to
        /// 4 to PrizeType, e.g. id 2 gives FreeSpins and id 4 gives Undefined.
        /// </summary>
        public IDictionary<int, PrizeType> PrizeIds = new Dictionary<int, PrizeType>()
        {
            {0, PrizeType.Wild},
            {1, PrizeType.Jackpot},
            {2, PrizeType.FreeSpins},
            {3, PrizeType.Multiplier},
            {4, PrizeType.Undefined}
        };

        public IList<int> JackpotProgressiveIds { get; private set; }
        public int JackpotShiftDuration { get; private set; }
        public int JackpotCountingDelta { get; private set; }
        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; set; }

        /// <summary>
        /// Every property is overwritten on each call. Most reads pass a literal with the key, e.g.
        /// 2000 for BeforeWinDelay and the ids 0 to 3 for JackpotProgressiveIds. Nested wheel
        /// configs pass a factory for a new Slot263WheelConfig instead.
        /// </summary>
        public void Load(JObject json)
        {
            ScatterWildIconId = JsonUtils.ReadInt(json, "ScatterWildIconId", 2);
            WildSpinsSectorId = JsonUtils.ReadInt(json, "WildSpinsSectorId", 0);
            MultiplierSectorId = JsonUtils.ReadInt(json, "MultiplierSectorId", 3);
            BeforeWinDelay = JsonUtils.ReadInt(json, "BeforeWinDelay", 2000);
            BeforeSectorChangeDelay = JsonUtils.ReadInt(json, "BeforeSectorChangeDelay", 860);
            InnerWheelConfig = JsonUtils.ReadObject(json, "InnerWheelConfig", () => new Slot263WheelConfig());
            OuterWheelConfig = JsonUtils.ReadObject(json, "OuterWheelConfig", () => new Slot263WheelConfig());
            InstantWheelConfig = JsonUtils.ReadObject(json, "InstantWheelConfig", () => new Slot263WheelConfig());
            WheelOfFortuneConfig = JsonUtils.ReadObject(json, "WheelOfFortuneConfig", () => new Slot263WheelConfig());
            JackpotProgressiveIds = JsonUtils.ReadArray(json, "JackpotProgressiveIds", new[] {0, 1, 2, 3});
            // These two keys, and "anticipationMaxIconForWin" below, are spelled in camelCase,
            // unlike the PascalCase keys above, so the JSON must use that spelling.
            JackpotShiftDuration = JsonUtils.ReadInt(json, "jackpotShiftDuration", 250);
            JackpotCountingDelta = JsonUtils.ReadInt(json, "jackpotCountingDelta", 100);
            // This is the only read given no value besides the key.
            LandingIcons = JsonUtils.ReadDictionary<LandingIconType, IList<int>>(json, "LandingIcons");
            AnticipationMaxIconForWin = JsonUtils.ReadObject(json, "anticipationMaxIconForWin", () => new Slot264AnticipationMaxIconForWinConfig());
        }

        /// <summary>
        /// Initialised at construction, so the property is non-null before Load runs; Load then
        /// replaces it with the parsed object.
        /// </summary>
        public ISlot222AnticipationMaxIconForWinConfig AnticipationMaxIconForWin { get; private set; } = new Slot264AnticipationMaxIconForWinConfig();
    }
}
