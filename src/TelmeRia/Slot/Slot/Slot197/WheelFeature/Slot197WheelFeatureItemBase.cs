/*
 * Base for wheel feature items: it stores the feature type and reads wheel prizes by cell index
 * from the current spin response, or from the start-game spin response when CurrentResponse is
 * null.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.RandomFeature;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
	public abstract class Slot197WheelFeatureItemBase : SlotComponent, IWheelFeatureItem
	{
		public RandomFeatureType FeatureType { get; }

		protected Slot197WheelFeatureItemBase(RandomFeatureType featureType)
		{
			FeatureType = featureType;
		}

		public WheelPrize GetPrize(int index)
		{
			var wf = (CurrentResponse ?? MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse).GetWheelFeature();
			return wf[index];
		}

		public abstract Task TriggerAsync();
	}
}
