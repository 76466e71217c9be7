/*
 * Swaps the common spin and start-game converters for this slot's versions, so responses converted
 * through the factory pass through the external bonus step in the base class.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot281.ResponseProvider
{
	public class Slot281ProviderRegistrar : CommonProviderRegistrar
	{
		protected override void RegisterSpinProvider(IProviderFactory factory)
		{
			factory.Register<SpinGameResponse, SpinResponse>(new Slot281SpinResponseProvider());
		}

		protected override void RegisterStartGameProvider(IProviderFactory factory)
		{
			factory.Register<Slots.Common.API.Model.Machine.StartGameResponse, Core.ReelNetAPI.StartGameResponse>(new Slot281StartGameResponseProvider());
		}
	}
}
