/*
 * Builds a Slot98ActionPlanBuilder from the machine environment, the graphics wild settings and
 * the injected random voice component, then stores it as the environment's action plan builder.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot98
{
	internal class Slot98ActionPlanBuilderComponent : BaseActionPlanBuilderComponent
	{
		private readonly RandomVoiceComponent _randomVoiceComponent;

		public Slot98ActionPlanBuilderComponent(RandomVoiceComponent randomVoiceComponent)
		{
			_randomVoiceComponent = randomVoiceComponent;
		}

		public override void ProcessEnvironment()
		{
			// Environment values are read at the moment this runs, and any builder already
			// assigned is overwritten.
			MachineEnvironment.AbstractActionPlanBuilder = new Slot98ActionPlanBuilder(MachineEnvironment.ReelEngine, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject, MachineEnvironment.AnimationName, MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator, MachineEnvironment.FeatureActivator, _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator, _randomVoiceComponent);
		}
	}
}
