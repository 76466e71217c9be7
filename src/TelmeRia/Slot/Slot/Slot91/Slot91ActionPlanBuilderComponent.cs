/*
 * Plugs the Slot91 action plan builder into the machine environment, building it from the
 * environment's engine, line model, renderer and activators plus the wild settings in
 * _graphicsSlotParams, and passing it the extra-wild component given to the constructor.
 */
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot91
{
    internal class Slot91ActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        private readonly Slot91ExtraWildComponent _extraWildComponent;

        public Slot91ActionPlanBuilderComponent(Slot91ExtraWildComponent extraWildComponent)
        {
            _extraWildComponent = extraWildComponent;
        }

        public override void ProcessEnvironment()
        {
            // Replaces whatever builder the environment held before.
            MachineEnvironment.AbstractActionPlanBuilder = new Slot91ActionPlanBuilder(
                MachineEnvironment.ReelEngine,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator,
                MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons,
                _graphicsSlotParams.WildEnumerator,
                _extraWildComponent);
        }
    }
}
