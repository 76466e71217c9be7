/*
 * Pairs a mode configuration with the engine indexes it was given, and holds the holder and state
 * names used to switch a mode's view. The wrapper stores only EngineIndexes itself and forwards
 * every other property to the wrapped configuration on each read. For
 * Slot280AbstractSlotConfiguration subclasses, each read therefore still rebuilds the lists.
 */
namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations
{
    using System.Collections.Generic;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.Slot.Slot280.ReelCopier;
    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
    using TelmeRia.Slot.SlotCommon;
    using JetBrains.Annotations;
    using global::ReelsEngine;

    [UsedImplicitly]
    internal class Slot280SlotConfiguration : ISlot280SlotConfiguration
    {
        #region [ Fields & Properties ]

        /// <summary>
        /// The wrapped configuration, whose own EngineIndexes is replaced by the list passed to the
        /// constructor.
        /// </summary>
        private ISlot280SlotConfiguration _configuration;

        public Slot280GameMode Mode => _configuration.Mode;

        public IReadOnlyList<int> EngineIndexes { get; }

        public Slot280SwitcherConfiguration SwitcherConfig => _configuration.SwitcherConfig;
        public IReadOnlyList<IGraphicsSlotParams> Params => _configuration.Params;

        public IReadOnlyList<MultiEngineReelMapping> ReelMappings => _configuration.ReelMappings;

        public IReadOnlyList<IIconEnumerator> IconEnumerators => _configuration.IconEnumerators;

        public IReadOnlyList<Slot280IconModelConfiguration> IconModelsConfig => _configuration.IconModelsConfig;
        public IReadOnlyList<Slot280IconsConfiguration> IconsConfig => _configuration.IconsConfig;

        public IReadOnlyList<ISlot280ReelCopier> ReelCopiers => _configuration.ReelCopiers;

        #endregion [ Fields & Properties ]

        #region [ Constructor ]

        /// <summary>
        /// The count of indexes should equal the wrapped configuration's Params count, because
        /// Slot280SlotConfigurator reads IconsConfig at positions taken from this list.
        /// </summary>
        public Slot280SlotConfiguration(List<int> indexes, ISlot280SlotConfiguration configuration)
        {
            EngineIndexes = indexes;
            _configuration = configuration;
        }

        #endregion [ Constructor ]
    }

    internal class Slot280SwitcherConfiguration
    {
        /// <summary>
        /// This is set from ModeString in Slot280AbstractSlotConfiguration, for example "mode_9"
        /// for re-spins mode 1.
        /// </summary>
        public string HolderName { get; }

        public string ActiveState { get; }
        public string InactiveState { get; }

        public string AnimActiveState { get; }
        public string AnimInactiveState { get; }

        public Slot280SwitcherConfiguration(
            string holderName,
            string activeState,
            string inactiveState,
            string animActiveState,
            string animInactiveState)
        {
            HolderName = holderName;
            ActiveState = activeState;
            InactiveState = inactiveState;
            AnimActiveState = animActiveState;
            AnimInactiveState = animInactiveState;
        }
    }
}
