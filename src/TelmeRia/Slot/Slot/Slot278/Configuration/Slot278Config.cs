/*
 * Holds default settings for a game with a five-by-six regular grid and a three-by-six respin
 * grid, plus the two-engine slot parameters built from those sizes. Slot278Config.Load reads each
 * property from a JSON object, passing the property's current value (lists copied through ToArray)
 * as the default. The nested config classes hold id tables for jackpots, progress meters and
 * respins, and several of their ids overlap with the top-level icon lists. Slot278SlotParams
 * combines two respin conditions into one, then adds one engine parameter set and one reel mapping
 * per grid, in the same order, and each mapping is switched by that condition.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot270.Configs;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot278.Configuration
{
    /// <summary>
    /// Every property has a private setter, so its value comes only from its initializer or from
    /// Load.
    /// </summary>
    public class Slot278Config : ISlot278Config, ILandingIconsConfig, ICustomGameConfig
    { 
        /// <summary>
        /// The limits cover icon counts 2 to 5 and reel indexes 0 to 4, which are the five columns
        /// of RegularSlotSize.
        /// </summary>
        public AnticipationCalculatorConfig AnticipationCalculatorConfig { get; private set; } = new AnticipationCalculatorConfig()
        {
            IconCountLimit = new() { Min = 2, Max = 5 },
            ReelIndexLimit = new() { Min = 0, Max = 4 },
        };

        public Slot278SlotSwitcherConfig SlotSwitcherConfig { get; private set; } = new();

        public Slot278ProgressConfig ProgressConfig { get; private set; } = new();

        public Slot278CashIconsConfig CashIconsConfig { get; private set; } = new();

        public AnticipationConfig AnticipationConfiguration { get; private set; } = new()
        {
            AccelerationDuration = 100,
            Duration = 1000,
            SpinSpeed = 130
        };

        public Slot278JackpotConfig JackpotConfig { get; private set; } = new();

        /// <summary>
        /// This property has no initializer, so it stays null until Load runs, and Load falls back
        /// to a new instance rather than to that null.
        /// </summary>
        public Slot270FakeReelsConfig FakeReelsConfig { get; private set; }

        public Slot278RespinConfig RespinConfig { get; private set; } = new();

        public int RegularEngineIndex { get; private set; }
        public IReadOnlyList<int> RegularEngineReelsHeight { get; private set; } = new List<int>() { 2, 3, 4, 5, 6, 7 };

        public SizeDto RegularSlotSize { get; private set; } = new()
        {
            Height = 6,
            Width = 5
        };

        /// <summary>
        /// Slot278SlotParams places this grid at column 2 of the regular grid, so it covers columns
        /// 2, 3 and 4 over all six rows.
        /// </summary>
        public SizeDto ReSpinSlotSize { get; private set; } = new()
        {
            Height = 6,
            Width = 3
        };

        public int RespinEngineIndex { get; private set; } = 1;

        public int SuperFreeSpinsModeId { get; private set; } = 1;

        public IList<int> FreeSpinsWildIconIds { get; private set; } = new List<int>() { 15, 16, 17, 18, 19 };

        public IList<int> RegularIconIds { get; private set; } = new List<int>() { 3, 4, 5, 6, 7, 8, 9, 10 };

        public IList<int> ScatterIconIds { get; private set; } = new List<int>() { 1, 74 };

        /// <summary>
        /// EmptyScatterIconId (38) is one of these ids.
        /// </summary>
        public IList<int> ScatterRespinIds { get; private set; } = new List<int> { 12, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53 };

        public int EmptyScatterIconId { get; private set; } = 38;

        /// <summary>
        /// The Regular list holds the scatter ids 1 and 74, every id in ScatterRespinIds, and ids
        /// 13 and 20 (the two house ids in Slot278RespinConfig). The FreeSpinsWild list holds 2
        /// plus the five FreeSpinsWildIconIds.
        /// </summary>
        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; private set; } = new Dictionary<LandingIconType, IList<int>>
        {
            {
                LandingIconType.Regular,
                new List<int>()
                {
                    1, 12, 13, 20, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 74
                }
            },
            {
                LandingIconType.FreeSpinsWild,
                new List<int>()
                {
                    2, 15, 16, 17, 18, 19
                }
            }
        };

        public void Load(JObject json)
        {
            SlotSwitcherConfig = JsonUtils.ReadObject(json, nameof(SlotSwitcherConfig), () => SlotSwitcherConfig);

            ProgressConfig = JsonUtils.ReadObject(json, nameof(ProgressConfig), () => ProgressConfig);

            RespinConfig = JsonUtils.ReadObject(json, nameof(RespinConfig), () => RespinConfig);

            CashIconsConfig = JsonUtils.ReadObject(json, nameof(CashIconsConfig), () => CashIconsConfig);

            AnticipationConfiguration = JsonUtils.ReadObject(json, nameof(AnticipationConfiguration), () => AnticipationConfiguration);

            JackpotConfig = JsonUtils.ReadObject(json, nameof(JackpotConfig), () => JackpotConfig);

            FakeReelsConfig = JsonUtils.ReadObject(json, nameof(FakeReelsConfig), () => new Slot270FakeReelsConfig());

            // The round trip through ToArray and ToList means that after Load the property holds a
            // new List, not the initializer's instance.
            RegularEngineReelsHeight = JsonUtils.ReadArray(json, nameof(RegularEngineReelsHeight), () => RegularEngineReelsHeight.ToArray()).ToList();

            RegularSlotSize = JsonUtils.ReadObject(json, nameof(RegularSlotSize), () => RegularSlotSize);

            ReSpinSlotSize = JsonUtils.ReadObject(json, nameof(ReSpinSlotSize), () => ReSpinSlotSize);

            RegularEngineIndex = JsonUtils.ReadInt(json, nameof(RegularEngineIndex), RegularEngineIndex);

            SuperFreeSpinsModeId = JsonUtils.ReadInt(json, nameof(SuperFreeSpinsModeId), SuperFreeSpinsModeId);

            RespinEngineIndex = JsonUtils.ReadInt(json, nameof(RespinEngineIndex), RespinEngineIndex);

            FreeSpinsWildIconIds = JsonUtils.ReadArray(json, nameof(FreeSpinsWildIconIds), () => FreeSpinsWildIconIds.ToArray()).ToList();

            ScatterIconIds = JsonUtils.ReadArray(json, nameof(ScatterIconIds), () => ScatterIconIds.ToArray()).ToList();

            RegularIconIds = JsonUtils.ReadArray(json, nameof(RegularIconIds), () => RegularIconIds.ToArray()).ToList();

            ScatterRespinIds = JsonUtils.ReadArray(json, nameof(ScatterRespinIds), () => ScatterRespinIds.ToArray()).ToList();

            EmptyScatterIconId = JsonUtils.ReadInt(json, nameof(EmptyScatterIconId), EmptyScatterIconId);

            // The cast needs the current LandingIcons to be a concrete Dictionary, which the
            // initializer provides.
            LandingIcons = JsonUtils.ReadDictionary<LandingIconType, IList<int>>(json, nameof(LandingIcons), (Dictionary<LandingIconType, IList<int>>)LandingIcons);
        }
    }

    /// <summary>
    /// Each jackpot level from 0 to 3 owns three icon ids, 18 apart.
    /// Slot278RespinConfig.JackpotIcon is the inverse of this table, for example id 52 maps back to
    /// level 0.
    /// </summary>
    public class Slot278JackpotConfig
    {
        public IDictionary<int, IList<int>> JackpotIcons { get; set; } = new Dictionary<int, IList<int>>
        {
            {
                0,
                new List<int>()
                {
                    34,
                    52,
                    70,
                }
            },
            {
                1,
                new List<int>()
                {
                    35,
                    53,
                    71,
                }
            },
            {
                2,
                new List<int>()
                {
                    36,
                    54,
                    72,
                }
            },
            {
                3,
                new List<int>()
                {
                    37,
                    55,
                    73,
                }
            }
        };
    }

    public class Slot278ProgressConfig
    {
        /// <summary>
        /// This property has no default and stays null unless it is set.
        /// </summary>
        public IList<int> WildReelIds { get; set; }

        /// <summary>
        /// The two maps share the keys 1 to 3 and use progress ids 1 to 3 and 4 to 6.
        /// GlobalProgressId and SuperFreeSpinsTriggerProgressId add ids 7 and 8, so all eight ids
        /// are distinct.
        /// </summary>
        public IDictionary<int, int> FreeSpinsReelWildProgressIds { get; set; } = new Dictionary<int, int>
        {
            [1] = 1,
            [2] = 2,
            [3] = 3
        };

        public IDictionary<int, int> SuperFreeSpinsWildProgressIds { get; set; } = new Dictionary<int, int>
        {
            [1] = 4,
            [2] = 5,
            [3] = 6
        };

        public int GlobalProgressId { get; set; } = 7;

        public int ProgressLevelSize { get; set; } = 10;

        /// <summary>
        /// With a level size of 10, a maximum of 30 gives 30 / 10 = 3 levels, the same count as the
        /// keys in the maps above.
        /// </summary>
        public int ProgressMaxSize { get; set; } = 30;

        public int SuperFreeSpinsTriggerProgressId { get; set; } = 8;

        /// <summary>
        /// Keys are multiplier values 1, 2, 3, 5 and 10. The values are the same icon ids 15 to 19
        /// held in Slot278Config.FreeSpinsWildIconIds.
        /// </summary>
        public IDictionary<int, int> FreeSpinsMultiplierWildIconIds { get; set; } = new Dictionary<int, int>
        {
            [1] = 15,
            [2] = 16,
            [3] = 17,
            [5] = 18,
            [10] = 19
        };
    }

    public class Slot278RespinConfig
    {
        public int RespinReelsCount { get; set; } = 3;

        public int EmptyIconId { get; set; } = 14;

        public int WhiteSnowHouseId { get; set; } = 20;

        public int YellowSnowHouseId { get; set; } = 13;

        /// <summary>
        /// Equals the column where the respin grid starts, Point(2, 0) in
        /// Slot278SlotParams.DefineMapReels.
        /// </summary>
        public int ReelOffset { get; set; } = 2;

        /// <summary>
        /// This property is get-only, so only the initializer sets it.
        /// </summary>
        public int ReelRiseTimePerCell { get; } = 375;

        /// <summary>
        /// Enumerable.Range(20, 54) yields 20 to 73, so the list holds 12, 13 and 20 to 73, which
        /// is 56 ids with no duplicates.
        /// </summary>
        public IList<int> RespinIds { get; } = new List<int> { 12, 13 }.Union(Enumerable.Range(20, 54)).ToList();

        /// <summary>
        /// Range(56, 18) yields ids 56 to 73, all of which are also in RespinIds.
        /// </summary>
        public IList<int> GoldenIconIds { get; set; } = Enumerable.Range(56, 18).ToList();

        /// <summary>
        /// Keys are cell indexes in the five-wide grid (row * 5 + column), limited to columns 2 to
        /// 4. Values are cell indexes in the three-wide respin grid. For example, cell 7 is row 1,
        /// column 2, which becomes 1 * 3 + 0 = 3.
        /// </summary>
        public IDictionary<int, int> RespinPositionMap { get; set; } = new Dictionary<int, int>
        {
            [2] = 0,
            [3] = 1,
            [4] = 2,
            [7] = 3,
            [8] = 4,
            [9] = 5,
            [12] = 6,
            [13] = 7,
            [14] = 8,
            [17] = 9,
            [18] = 10,
            [19] = 11,
            [22] = 12,
            [23] = 13,
            [24] = 14,
            [27] = 15,
            [28] = 16,
            [29] = 17
        };

        /// <summary>
        /// Each block of four ids cycles through jackpot levels 0 to 3, so three different ids lead
        /// to each level.
        /// </summary>
        public IDictionary<int, int> JackpotIcon { get; set; } = new Dictionary<int, int>
        {
            [34] = 0,
            [35] = 1,
            [36] = 2,
            [37] = 3,
            [52] = 0,
            [53] = 1,
            [54] = 2,
            [55] = 3,
            [70] = 0,
            [71] = 1,
            [72] = 2,
            [73] = 3
        };
    }

    /// <summary>
    /// Describes two engines that share one view. The regular engine fills the whole grid, and the
    /// respin engine fills a three-column window inside it. Only one engine is active at a time.
    /// </summary>
    internal class Slot278SlotParams : MultiEngine.MultiEngineWithAnimEngineSlotParams
    {
        private readonly Size _reSpinSlotSize;

        /// <summary>
        /// True on any response that matches either the IsReSpins condition or the IsReSpinsEnd
        /// condition, so the final respin still counts as a respin.
        /// </summary>
        private readonly Core.Conditions.IResponseCondition<Core.ReelNetAPI.SpinResponse> _isReSpins;

        protected override float DistanceBetweenIcons => 0.0f;

        protected override Size ViewReelsSize { get; }

        /// <summary>
        /// The base constructor gets -1 and the regular width and height. The respin size is kept
        /// separately for DefineSlotParams and DefineMapReels.
        /// </summary>
        public Slot278SlotParams(Core.Conditions.IConditionProvider conditionProvider, Size regularSlotSize, Size reSpinSlotSize, IList<int> scatters) : base(-1, regularSlotSize.Width, regularSlotSize.Height)
        {
            ViewReelsSize = regularSlotSize;
            _reSpinSlotSize = reSpinSlotSize;
            SceneVersion = SceneVersion.V3;
            FooterType = FooterType.Free;
            var isReSpinsEnd = conditionProvider.GetCondition<Core.Conditions.IResponseCondition<Core.ReelNetAPI.SpinResponse>>("IsReSpinsEnd");
            var isReSpins = conditionProvider.GetCondition<Core.Conditions.IResponseCondition<Core.ReelNetAPI.SpinResponse>>("IsReSpins");
            // The conditions are looked up by name, combined with Or and converted back to a
            // response condition, so one object can drive both mappings.
            _isReSpins = isReSpins.Or(isReSpinsEnd).ToResponseCondition();

            // Each scatter id is wrapped in an IconDescr whose second argument is 1.
            ScatterIcons = scatters.Select(x => new ReelsEngine.IconDescr(x, 1)).ToList();

            UseGlobalProviderFactory = true;
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        /// <summary>
        /// The order of Add matters. Index 0 is the regular engine and index 1 is the respin
        /// engine, which matches the defaults RegularEngineIndex 0 and RespinEngineIndex 1.
        /// </summary>
        protected override void DefineSlotParams()
        {
            // Only the regular engine gets the scatter icons. The respin engine's set leaves
            // ScatterIcons unset.
            var baseSlotParams = new SeparatedResourceSlotParams
            {
                ReelCount = ViewReelsSize.Width,
                LineCount = ViewReelsSize.Height,
                ScatterIcons = ScatterIcons,
                ResourceConvention = new MultiEngine.MultiEngineResourceNameConvention()
            };

            var secondSlotSlotParams = new SeparatedResourceSlotParams
            {
                ReelCount = _reSpinSlotSize.Width,
                LineCount = _reSpinSlotSize.Height,
                ResourceConvention = new MultiEngine.MultiEngineResourceNameConvention()
            };

            Params.Add(baseSlotParams);
            Params.Add(secondSlotSlotParams);
        }

        /// <summary>
        /// The base mapping is active only when _isReSpins is false, and the respin mapping only
        /// when it is true. Because one condition is the inversion of the other, exactly one
        /// mapping is active for any response.
        /// </summary>
        protected override void DefineMapReels()
        {
            var baseSlotMapping = new MultiEngine.MultiEngineReelMapping(new Rectangle(Point.Zero, ViewReelsSize), ViewReelsSize, new MultiEngine.WinLinesMapping(1, 160),
                new ActivityConditionEngineAdapter(_isReSpins.GetInverted()));
            // The rectangle starts at column 2, row 0, with the respin size, which covers the same
            // cells that RespinPositionMap lists.
            var reSpinMapping = new MultiEngine.MultiEngineReelMapping(new Rectangle(new Point(2, 0), _reSpinSlotSize), _reSpinSlotSize, MultiEngine.WinLinesMapping.Wrong,
                new ActivityConditionEngineAdapter(_isReSpins));

            // The mappings are added in the same order as Params, so each mapping index lines up
            // with its engine.
            ReelMappings.Add(baseSlotMapping);
            ReelMappings.Add(reSpinMapping);
        }
    }

    /// <summary>
    /// These engine indexes repeat the top-level RegularEngineIndex and RespinEngineIndex defaults.
    /// Load reads them from separate JSON keys, so they can differ.
    /// </summary>
    public class Slot278SlotSwitcherConfig
    {
        public int RegularEngineIndex { get; set; }

        public int ReSpinsEngineIndex { get; set; } = 1;
        
        /// <summary>
        /// A composite format string with one {0} placeholder. For example, an argument of 1 gives
        /// slot_1.
        /// </summary>
        public string SlotObjectNamePattern { get; set; } = "slot_{0}";
    }
}
