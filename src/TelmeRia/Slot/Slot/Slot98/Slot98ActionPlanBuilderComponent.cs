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
			((GameEnvironment)MachineEnvironment).AbstractActionPlanBuilder = new Slot98ActionPlanBuilder(((GameEnvironment)MachineEnvironment).ReelEngine, ((GameEnvironment)MachineEnvironment).LineModel, ((GameEnvironment)MachineEnvironment).LineRenderObject, ((GameEnvironment)MachineEnvironment).AnimationName, ((GameEnvironment)MachineEnvironment).AnticipatorActivator, ((GameEnvironment)MachineEnvironment).WildActivator, ((GameEnvironment)MachineEnvironment).FeatureActivator, _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator, _randomVoiceComponent);
		}
	}
}
