/*
 * Installs the Slot57 free-fall action plan builder into the machine environment when the
 * environment is processed. It wires the builder to the reel engine, the line model and renderers,
 * the anticipator, wild and feature activators, and the wild settings from the graphics slot
 * params.
 */
using TelmeRia.Core.Icons;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotCommon.Slot57;
using TelmeRia.Slot.SlotCommon.Slot57;

namespace TelmeRia.Slot.Slot.Slot57
{
    internal class FreeFallActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        /// <summary>
        /// Passed unchanged to the builder as its last argument.
        /// </summary>
        private readonly bool _isNWays;

        public FreeFallActionPlanBuilderComponent(bool isNWays = false)
        {
            _isNWays = isNWays;
        }

        public override void ProcessEnvironment()
        {
            // The `as` cast yields null when the engine is not a FreeFallReelsEngine, and that
            // null goes straight into the builder.
            var reelsEngine = MachineEnvironment.ReelEngine as FreeFallReelsEngine;
            MachineEnvironment.AbstractActionPlanBuilder = new Slot57FreeFallActionPlanBuilder(reelsEngine, MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimIconRenderObject, "anim0", "anim1",
                200f, 0, MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator, _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator, _isNWays);
        }
    }
}
