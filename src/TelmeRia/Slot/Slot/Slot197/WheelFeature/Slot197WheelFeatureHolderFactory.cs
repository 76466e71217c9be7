/*
 * Creates wheel cell holders for the random feature panel, handing each one this component's
 * machine environment plus the shared config and state helper; a holder applies its item at
 * construction, so a non-null item starts it listening for messages.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.Components.RandomFeature.Holder;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
	internal class Slot197WheelFeatureHolderFactory : SlotComponent, IRandomFeatureHolderFactory<IWheelFeatureItem>
	{
		private readonly RandomFeatureConfig<IWheelFeatureItem> _config;
		private readonly IPrizeStateHelper _helper;

		public Slot197WheelFeatureHolderFactory(RandomFeatureConfig<IWheelFeatureItem> config, IPrizeStateHelper helper)
		{
			_config = config;
			_helper = helper;
		}

		public IRandomFeatureHolder<IWheelFeatureItem> Create(ControlNode sceneObject, IWheelFeatureItem item)
		{
			return new Slot197WheelFeatureHolder(MachineEnvironment, sceneObject, item, _config, _helper);
		}
	}
}
