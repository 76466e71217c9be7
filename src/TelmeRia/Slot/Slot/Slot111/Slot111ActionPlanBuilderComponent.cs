/*
 * Installs a Slot111ActionPlanBuilder as the machine environment's action plan builder when the
 * environment is processed. The builder takes the reel engine, line model, line renderer,
 * animation name and activators from the environment, the wild icons and wild enumerator from
 * _graphicsSlotParams, and the voice component this object was built with.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot111
{
	internal class Slot111ActionPlanBuilderComponent : BaseActionPlanBuilderComponent
	{
		private readonly RandomVoiceComponent _randomVoiceComponent;

		public Slot111ActionPlanBuilderComponent(RandomVoiceComponent randomVoiceComponent)
		{
			_randomVoiceComponent = randomVoiceComponent;
		}
		public override void ProcessEnvironment()
		{
			// Replaces whatever builder the environment held, so the environment fields read in
			// CreateActionPlanBuilder must already be set when this runs.
			MachineEnvironment.AbstractActionPlanBuilder = CreateActionPlanBuilder();
		}

		private BaseActionPlanBuilder CreateActionPlanBuilder()
		{
			return new Slot111ActionPlanBuilder(MachineEnvironment.ReelEngine, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject, MachineEnvironment.AnimationName, MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator, MachineEnvironment.FeatureActivator, _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator, _randomVoiceComponent);
		}
	}
}
