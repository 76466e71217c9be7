/*
 * Installs a Slot73ActionPlanBuilder as the machine's action plan builder. It is wired from the
 * environment's reel engine, line objects and activators plus the wild icons and wild enumerator
 * from the graphics params. It also receives the same big-icon component, so plans and big-icon
 * state share one instance.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot73
{
    internal class Slot73ActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        private Slot73BigIconsComponent _bigIconComponent;
        
        public Slot73ActionPlanBuilderComponent(Slot73BigIconsComponent bigIconComponent)
        {
            _bigIconComponent = bigIconComponent;
        }
        
        public override void ProcessEnvironment()
        {
            MachineEnvironment.AbstractActionPlanBuilder = new Slot73ActionPlanBuilder(
                MachineEnvironment.ReelEngine, 
                MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimationName, MachineEnvironment.AnticipatorActivator, 
                MachineEnvironment.WildActivator, MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator, _bigIconComponent);
        }
    }
}
