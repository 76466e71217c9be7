/*
 * Holds slot 279's game settings, each with a built-in default: reel sizes, engine indexes, groups
 * of icon ids, anticipation timing and nested sub-configs. Load reassigns every property from a
 * JSON object, giving each reader the property's current value, or a fresh object, as its default.
 * The configuration module loads one instance per lifetime scope and exposes it as ISlot278Config
 * and ILandingIconsConfig. The sub-configs are then registered from that instance.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot270.Configs;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot279
{
    public class Slot279Config : ISlot278Config, ILandingIconsConfig, ICustomGameConfig
    {
        /// <summary>
        /// The object initializer overrides the constructor's zeros, so icon counts span 2 to 5 and
        /// reel indexes span 0 to 4, which matches the five-column regular size.
        /// </summary>
        public AnticipationCalculatorConfig AnticipationCalculatorConfig { get; } = new AnticipationCalculatorConfig
        {
            IconCountLimit = new Range(0, 0) { Min = 2, Max = 5 },
            ReelIndexLimit = new Range(0, 0) { Min = 0, Max = 4 }
        };

        public Slot278SlotSwitcherConfig SlotSwitcherConfig { get; private set; } = new Slot278SlotSwitcherConfig();
        public Slot278ProgressConfig ProgressConfig { get; private set; } = new Slot278ProgressConfig();
        public Slot278RespinConfig RespinConfig { get; private set; } = new Slot278RespinConfig();
        public Slot278CashIconsConfig CashIconsConfig { get; private set; } = new Slot278CashIconsConfig();
        /// <summary>
        /// These values stand until Load assigns whatever ReadObject returns for
        /// AnticipationConfiguration.
        /// </summary>
        public AnticipationConfig AnticipationConfiguration { get; private set; } = new AnticipationConfig
        {
            AccelerationDuration = 100,
            Duration = 1000,
            SpinSpeed = 130,
        };
        public Slot278JackpotConfig JackpotConfig { get; private set; } = new Slot278JackpotConfig();
        /// <summary>
        /// It has no initializer, so it stays null until Load runs, and Load falls back to a new
        /// Slot270FakeReelsConfig rather than the current value.
        /// </summary>
        public Slot270FakeReelsConfig FakeReelsConfig { get; private set; }
        /// <summary>
        /// It is exposed as IReadOnlyList, but Load rebuilds it through an array and ToList, which
        /// replaces the instance rather than editing it.
        /// </summary>
        public IReadOnlyList<int> RegularEngineReelsHeight { get; private set; } = new List<int>
        {
            2, 3, 4, 5, 6, 7,
        };

        public SizeDto RegularSlotSize { get; private set; } = new SizeDto
        {
            Height = 6,
            Width = 5,
        };

        /// <summary>
        /// It has the same height as RegularSlotSize but three columns instead of five, and the
        /// module converts both sizes for Slot278SlotParams.
        /// </summary>
        public SizeDto ReSpinSlotSize { get; private set; } = new SizeDto
        {
            Height = 6,
            Width = 3,
        };

        /// <summary>
        /// There is no initializer, so the regular engine index defaults to 0 while
        /// RespinEngineIndex defaults to 1.
        /// </summary>
        public int RegularEngineIndex { get; private set; }
        public int SuperFreeSpinsModeId { get; private set; } = 1;
        public int RespinEngineIndex { get; private set; } = 1;

        public IList<int> FreeSpinsWildIconIds { get; private set; } = new List<int>
        {
            15, 16, 17, 18, 19,
        };

        public IList<int> ScatterIconIds { get; private set; } = new List<int>
        {
            1, 12, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 74,
        };

        public IList<int> RegularIconIds { get; private set; } = new List<int>
        {
            3, 4, 5, 6, 7, 8, 9, 10
        };

        /// <summary>
        /// This holds the same ids as ScatterIconIds without that list's first entry, 1, and its
        /// last entry, 74.
        /// </summary>
        public IList<int> ScatterRespinIds { get; private set; } = new List<int>
        {
            12, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53
        };

        /// <summary>
        /// 38 appears in both ScatterIconIds and ScatterRespinIds.
        /// </summary>
        public int EmptyScatterIconId { get; private set; } = 38;

        /// <summary>
        /// The scatter landing list repeats ScatterIconIds, and the wild landing list is
        /// FreeSpinsWildIconIds plus id 2. These are separate list instances read separately, so
        /// overriding one list from JSON leaves the other as it was.
        /// </summary>
        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; private set; } =
            new Dictionary<LandingIconType, IList<int>>
            {
                {
                    LandingIconType.ScatterLanding,
                    new List<int>{
                        1, 12, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 74,
                    }
                },
                {
                    LandingIconType.FreeSpinsWildLanding,
                    new List<int>
                    {
                        2, 15, 16, 17, 18, 19
                    }
                }
            };

        public Slot279FreeSpinsConfig FreeSpinsConfig { get; private set; } = new Slot279FreeSpinsConfig();

        /// <summary>
        /// Each property is reassigned from its reader's result. FakeReelsConfig and
        /// FreeSpinsConfig fall back to new instances, while every other entry falls back to its
        /// current value.
        /// </summary>
        public void Load(JObject json)
        {
            SlotSwitcherConfig = json.ReadObject(nameof(SlotSwitcherConfig), () => SlotSwitcherConfig);
            ProgressConfig = json.ReadObject(nameof(ProgressConfig), () => ProgressConfig);
            RespinConfig = json.ReadObject(nameof(RespinConfig), () => RespinConfig);
            CashIconsConfig = json.ReadObject(nameof(CashIconsConfig), () => CashIconsConfig);
            AnticipationConfiguration = json.ReadObject(nameof(AnticipationConfiguration), () => AnticipationConfiguration);
            JackpotConfig = json.ReadObject(nameof(JackpotConfig), () => JackpotConfig);
            FakeReelsConfig = json.ReadObject(nameof(FakeReelsConfig), () => new Slot270FakeReelsConfig());
            RegularEngineReelsHeight = json.ReadArray(nameof(RegularEngineReelsHeight), () => RegularEngineReelsHeight.ToArray()).ToList();
            RegularSlotSize = json.ReadObject(nameof(RegularSlotSize), () => RegularSlotSize);
            ReSpinSlotSize = json.ReadObject(nameof(ReSpinSlotSize), () => ReSpinSlotSize);

            RegularEngineIndex = json.ReadInt(nameof(RegularEngineIndex), RegularEngineIndex);
            SuperFreeSpinsModeId = json.ReadInt(nameof(SuperFreeSpinsModeId), SuperFreeSpinsModeId);
            RespinEngineIndex = json.ReadInt(nameof(RespinEngineIndex), RespinEngineIndex);

            FreeSpinsWildIconIds = json.ReadArray(nameof(FreeSpinsWildIconIds), () => FreeSpinsWildIconIds.ToArray()).ToList();
            ScatterIconIds = json.ReadArray(nameof(ScatterIconIds), () => ScatterIconIds.ToArray()).ToList();
            RegularIconIds = json.ReadArray(nameof(RegularIconIds), () => RegularIconIds.ToArray()).ToList();
            ScatterRespinIds = json.ReadArray(nameof(ScatterRespinIds), () => ScatterRespinIds.ToArray()).ToList();
            EmptyScatterIconId = json.ReadInt(nameof(EmptyScatterIconId), EmptyScatterIconId);

            // The cast requires LandingIcons to hold a concrete Dictionary, which the initializer
            // guarantees before the first Load.
            LandingIcons = json.ReadDictionary(nameof(LandingIcons), (Dictionary<LandingIconType, IList<int>>)LandingIcons);
            FreeSpinsConfig = json.ReadObject(nameof(FreeSpinsConfig), () => new Slot279FreeSpinsConfig());
        }
    }
}
