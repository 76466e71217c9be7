/*
 * Installs the slot's own action plan builder into the machine environment.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core.BaseGame.Adapters;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core;
using TelmeRia.Core.Icons;

namespace TelmeRia.Slot.Slot.Slot113
{
    internal class Slot113ActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        private readonly Slot113Config _slotConfig;
        private readonly Slot113JackpotPanelComponent _jackpotPanelComponent;

        public Slot113ActionPlanBuilderComponent(Slot113Config slotConfig, Slot113JackpotPanelComponent jackpotPanelComponent)
        {
            _slotConfig = slotConfig;
            _jackpotPanelComponent = jackpotPanelComponent;
        }

        /// <summary>
        /// Replaces MachineEnvironment.AbstractActionPlanBuilder with a Slot113ActionPlanBuilder.
        /// The builder gets the environment's engine, line, animation and activator objects, the
        /// wild icon data from _graphicsSlotParams, and the config, response wrapper and jackpot
        /// panel given to this component; the jackpot panel later decides which reels count as
        /// anticipated.
        /// </summary>
        public override void ProcessEnvironment()
        {
            MachineEnvironment.AbstractActionPlanBuilder = new Slot113ActionPlanBuilder(
                MachineEnvironment.ReelEngine,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator,
                MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons,
                _graphicsSlotParams.WildEnumerator,
                _slotConfig,
                MachineEnvironment.ResponseWrapper,
                _jackpotPanelComponent);
        }
    }
}
