/*
 * Installs this slot's action plan builder in the machine environment. ProcessEnvironment replaces
 * MachineEnvironment.AbstractActionPlanBuilder with a Slot74ActionPlanBuilder. The builder gets
 * the environment's reel engine, line model, line renderer, animation name and activators, plus
 * the wild icons and wild enumerator from the graphics params. It also gets the princess and line
 * animation components passed to this constructor, so those environment values must be set before
 * this runs.
 */
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot74
{
    internal class Slot74ActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        private Slot74PrincessComponent _princessComponent;
        
        private Slot74LineAnimationComponent _lineAnimationComponent;

        public Slot74ActionPlanBuilderComponent(Slot74PrincessComponent princessComponent, Slot74LineAnimationComponent lineAnimationComponent)
        {
            _princessComponent = princessComponent;
            _lineAnimationComponent = lineAnimationComponent;
        }

        public override void ProcessEnvironment()
        {
            MachineEnvironment.AbstractActionPlanBuilder = new Slot74ActionPlanBuilder(
                MachineEnvironment.ReelEngine,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator,
                MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons,
                _graphicsSlotParams.WildEnumerator,
                _princessComponent,
                _lineAnimationComponent);
        }
    }
}
