using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.EnvironmentComponents
{
    /// <summary>
    /// Puts a CustomBonusActionPlanBuilder on the environment, with the slot params as its bonus
    /// params when they list bonus icons.
    /// </summary>
    internal class CustomBonusActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        public override void ProcessEnvironment()
        {
            MachineEnvironment.AbstractActionPlanBuilder = new CustomBonusActionPlanBuilder(MachineEnvironment.ReelEngine,
                MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject, MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator, MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator, _graphicsSlotParams as ICustomBonusGraphicsSlotParams);
        }
    }
}
