/*
 * Installs the Slot108 action plan builder in the machine environment. When the environment is
 * processed, it replaces the environment's builder with one made from the environment's engine,
 * line model, renderer and activators, the graphics params' wild data, and the substitute wild
 * component supplied at construction.
 */
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.EnvironmentComponents;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot108
	{
    internal class Slot108ActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
		private readonly Slot108SubstituteWildComponent _substituteWildComponent;

		public Slot108ActionPlanBuilderComponent(Slot108SubstituteWildComponent substituteWildComponent)
		{
			_substituteWildComponent = substituteWildComponent;
		}

		public override void ProcessEnvironment()
		{
			MachineEnvironment.AbstractActionPlanBuilder = new Slot108ActionPlanBuilder(
				MachineEnvironment.ReelEngine, MachineEnvironment.LineModel,
				MachineEnvironment.LineRenderObject, MachineEnvironment.AnimationName,
				MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator,
				MachineEnvironment.FeatureActivator, _graphicsSlotParams.WildIcons,
				_graphicsSlotParams.WildEnumerator, _substituteWildComponent);
		}
    }
}
