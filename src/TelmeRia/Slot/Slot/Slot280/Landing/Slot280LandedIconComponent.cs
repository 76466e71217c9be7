/*
 * Registers landed-icon animations for every Slot280 slot configuration. Initialize walks each
 * configuration and, for each engine index, pairs that engine's icon model with the landed icon
 * ids at the same position. It then hands each distinct icon id and icon model pair to the base
 * ProcessIcon once, and _processedIcons records the pairs already handled.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot280.Landing
{
    internal class Slot280LandedIconComponent : LandedIconComponent
    {
        private readonly Slot280SlotConfigurator _slotConfigurator;
        private readonly IMultiIconModel _multiIconModel;
        /// <summary>
        /// The list is kept across calls, so a pair handled earlier is skipped on later Initialize
        /// calls.
        /// </summary>
        private readonly List<Slot280ProcessedIcon> _processedIcons = new List<Slot280ProcessedIcon>();

        public Slot280LandedIconComponent(Slot280SlotConfigurator slotConfigurator, IMultiIconModel multiIconModel)
            : base(null, "anim", "anticipation")
        {
            _slotConfigurator = slotConfigurator;
            _multiIconModel = multiIconModel;
        }

        public override void Initialize()
        {
            foreach (var config in _slotConfigurator.SlotConfigurations)
            {
                ProcessConfig(config);
            }
        }

        private void ProcessConfig(ISlot280SlotConfiguration config)
        {
            // motifIndex indexes both EngineIndexes and IconsConfig, so IconsConfig needs at least
            // as many entries as EngineIndexes.
            for (int motifIndex = 0; motifIndex < config.EngineIndexes.Count; motifIndex++)
            {
                int iconEngineIndex = config.EngineIndexes[motifIndex];
                var iconModel = _multiIconModel.IconModels[iconEngineIndex];
                foreach (int iconId in config.IconsConfig[motifIndex].LandedIconsIds)
                {
                    // IconModel is compared by reference; if two configurations both list icon 7
                    // for the same engine's model, the icon is processed once.
                    if (!_processedIcons.Exists(x => x.IconId == iconId && x.IconModel == iconModel))
                    {
                        ProcessIcon(iconId, iconModel);
                        _processedIcons.Add(new Slot280ProcessedIcon(iconId, iconModel));
                    }
                }
            }
        }
    }
}
