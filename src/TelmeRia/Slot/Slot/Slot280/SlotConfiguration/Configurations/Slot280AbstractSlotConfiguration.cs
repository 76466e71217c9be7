/*
 * Base for one game mode's reel layout: a subclass supplies the mode, view size, holder name and
 * the Create methods, and the public properties turn those into lists. Every list property calls
 * its Create method again on each read, so two reads give two separate lists of new objects. Icon
 * enumerators are derived from the slot params, one per params entry. The activity detector and
 * the reel copiers both take their mode from Mode.
 */
namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Resources;
    using TelmeRia.Core.Conditions;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot.MultiEngine;
    using TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors;
    using TelmeRia.Slot.Slot.Slot280.ReelCopier;
    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
    using TelmeRia.Slot.SlotCommon;
    using JetBrains.Annotations;
    using Monosyne;
    using global::ReelsEngine;

    [UsedImplicitly]
    internal abstract class Slot280AbstractSlotConfiguration : ISlot280SlotConfiguration
    {
        #region [ Fields & Properties ]

        private readonly IConditionProvider _conditionProvider;
        private readonly Slot280ReelCopierFactory _reelCopierFactory;

        /// <summary>
        /// Always a new empty list here. The engine indexes are held by the
        /// Slot280SlotConfiguration wrapper that Slot280SlotConfigurator builds around each
        /// configuration.
        /// </summary>
        public IReadOnlyList<int> EngineIndexes => new List<int>();

        public abstract Slot280GameMode Mode { get; }

        protected abstract Size ViewReelsSize { get; }
        protected abstract string ModeString { get; }

        public IReadOnlyList<IGraphicsSlotParams> Params => CreateSlotParams().ToList();
        public IReadOnlyList<MultiEngineReelMapping> ReelMappings => CreateReelMappings().ToList();
        public IReadOnlyList<IIconEnumerator> IconEnumerators => CreateIconEnumerators().ToList();

        public IReadOnlyList<Slot280IconModelConfiguration> IconModelsConfig => CreateIconModelsConfigs().ToList();
        public IReadOnlyList<Slot280IconsConfiguration> IconsConfig => CreateIconsConfigs().ToList();

        public IReadOnlyList<ISlot280ReelCopier> ReelCopiers => CreateReelCopiers().ToList();
        public Slot280SwitcherConfiguration SwitcherConfig => CreateSwitcherConfig();

        /// <summary>
        /// Builds a new detector on each read, looking up the spin response condition by the mode's
        /// name, so every mapping that reads it gets its own instance.
        /// </summary>
        protected IActivityEngineDetector ActivityEngineDetector => CreateActivityEngineDetector(_conditionProvider);

        #endregion [ Fields & Properties ]

        #region [ Constructor ]

        protected Slot280AbstractSlotConfiguration(
            IConditionProvider conditionProvider,
            Slot280ReelCopierFactory reelCopierFactory)
        {
            _conditionProvider = conditionProvider;
            _reelCopierFactory = reelCopierFactory;
        }

        #endregion [ Constructor ]

        #region [ Methods ]

        protected abstract IEnumerable<IGraphicsSlotParams> CreateSlotParams();

        protected abstract IEnumerable<MultiEngineReelMapping> CreateReelMappings();

        protected abstract IEnumerable<Slot280IconModelConfiguration> CreateIconModelsConfigs();

        protected abstract IEnumerable<Slot280IconsConfiguration> CreateIconsConfigs();

        protected abstract IEnumerable<ISlot280ReelCopier> CreateReelCopiers();

        protected abstract Slot280SwitcherConfiguration CreateSwitcherConfig();

        protected virtual IEnumerable<IIconEnumerator> CreateIconEnumerators()
        {
            // Calls CreateSlotParams again rather than reading Params, yielding one enumerator per
            // params entry in the same order. For GetGameParams(5, 1) that is a
            // DefaultIconEnumerator(5, 1).
            foreach (var item in CreateSlotParams())
            {
                yield return CreateIconEnumerator(item);
            }
        }

        protected virtual IIconEnumerator CreateIconEnumerator(IGraphicsSlotParams slotParams)
        {
            return new DefaultIconEnumerator(slotParams.ReelCount, slotParams.LineCount);
        }

        protected IActivityEngineDetector CreateActivityEngineDetector(IConditionProvider conditionProvider)
        {
            return new ActivityConditionEngineAdapter(
                    conditionProvider.GetCondition<IResponseCondition<SpinResponse>>(this.Mode.ToString()));
        }

        protected IGraphicsSlotParams GetGameParams(int reelsCount, int linesCount, IList<int> scatterIcons = null)
        {
            var p = new DefaultGraphicsSlotParams
            {
                ReelCount = reelsCount,
                LineCount = linesCount,
                ResourceConvention = new MultiEngineResourceNameConvention(),
            };

            if (scatterIcons != null)
            {
                // Each scatter icon id becomes an IconDescr with 1 as its second argument. When
                // scatterIcons is null, ScatterIcons is not assigned.
                p.ScatterIcons = scatterIcons.Select(x => new IconDescr(x, 1)).ToList();
            }

            return p;
        }

        protected Slot280SwitcherConfiguration GetBaseGameSwitcherConfiguration()
        {
            // The arguments are holder name, active, inactive, animated active and animated
            // inactive states. The base game uses show/hide for both pairs.
            return new Slot280SwitcherConfiguration(ModeString, "show", "hide", "show", "hide");
        }

        protected Slot280SwitcherConfiguration GetFreeSpinsSwitcherConfiguration()
        {
            // This differs from the base game only in the static/default active and inactive
            // states, while the animated states stay show/hide.
            return new Slot280SwitcherConfiguration(ModeString, "static", "default", "show", "hide");
        }

        protected ISlot280ReelCopier CreateReelCopier(Slot280ReelCopierType copierType,
            Slot280GameMode toMode)
        {
            // The source mode is always this configuration's Mode, so subclasses give only the
            // copier type and the target mode.
            return _reelCopierFactory.CreateReelCopier(copierType,
                this.Mode, toMode);
        }
        #endregion [ Methods ]
    }
}
