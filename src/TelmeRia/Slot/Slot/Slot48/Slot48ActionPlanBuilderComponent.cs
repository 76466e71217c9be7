/*
 * Installs the slot 48 action plan builder into the machine environment. The builder is wired from
 * the environment's reel engine, line objects and activators, plus the wild icons and wild
 * enumerator from the graphics slot parameters.
 */
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot48
{
    internal class Slot48ActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        public override void ProcessEnvironment()
        {
            MachineEnvironment.AbstractActionPlanBuilder = new Slot48ActionPlanBuilder(
                MachineEnvironment.ReelEngine,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator,
                MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons,
                _graphicsSlotParams.WildEnumerator
            );
        }
    }
}
