using System;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.EnvironmentComponents
{
    /// <summary>
    /// The action plan builder component of a machine whose builder is TActionPlanBuilder, made
    /// with the same arguments as the base builder.
    /// </summary>
    public class BaseActionPlanBuilderComponent<TActionPlanBuilder> : BaseActionPlanBuilderComponent
        where TActionPlanBuilder : BaseActionPlanBuilder
    {
        public override void ProcessEnvironment()
        {
            MachineEnvironment.AbstractActionPlanBuilder = (TActionPlanBuilder)Activator.CreateInstance(typeof(TActionPlanBuilder),
                MachineEnvironment.ReelEngine, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimationName, MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator, _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator);
        }
    }
}
