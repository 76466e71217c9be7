/*
 * When the environment is processed, installs a Slot115ActionPlanBuilder as the machine's action
 * plan builder. The builder is made from the environment's reel engine, line model, renderer and
 * activators, the graphics parameters' wild icons and enumerator, and the voice component given to
 * the constructor.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot115
{
    internal class Slot115ActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        private readonly RandomVoiceComponent _randomVoiceComponent;

        public Slot115ActionPlanBuilderComponent(RandomVoiceComponent randomVoiceComponent)
        {
            _randomVoiceComponent = randomVoiceComponent;
        }
        public override void ProcessEnvironment()
        {
            // Replaces any builder set earlier. The voice component is called before every line
            // play without a null check, so it must be non-null.
            MachineEnvironment.AbstractActionPlanBuilder = new Slot115ActionPlanBuilder(MachineEnvironment.ReelEngine, MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject, MachineEnvironment.AnimationName, MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator, _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator, _randomVoiceComponent);
        }
    }
}
