using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.EnvironmentComponents
{
    /// <summary>
    /// Makes the machine's action plan builder (the spin, stop and win line actions) once the reel
    /// engine, the line model and renderer and the activators stand on the environment; the wild
    /// icons and the wild enumerator come from the slot params.
    /// </summary>
    public class BaseActionPlanBuilderComponent : EnvironmentComponent
    {
        protected IGraphicsSlotParams _graphicsSlotParams;

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _graphicsSlotParams = context.SlotParams;
        }

        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();
            MachineEnvironment.AbstractActionPlanBuilder = new BaseActionPlanBuilder(MachineEnvironment.ReelEngine,
                MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject, MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator, MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator);
        }
    }
}
