/*
 * Replaces the common spin and start-game converters with the Slot277 ones, so both converted
 * responses carry the external bonus game feature. All other registrations come from
 * CommonProviderRegistrar.
 */
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot277.ResponseProvider
{
    public class Slot277ProviderRegistrar : CommonProviderRegistrar
    {
        protected override void RegisterSpinProvider(IProviderFactory factory)
        {
            factory.Register<SpinGameResponse, SpinResponse>(new Slot277SpinResponseProvider());
        }

        protected override void RegisterStartGameProvider(IProviderFactory factory)
        {
            factory.Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new Slot277StartGameResponseProvider());
        }
    }
}
