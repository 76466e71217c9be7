/*
 * Registers the Slot283 spin and start-game converters in place of the common ones, so converted
 * responses carry the external bonus game message.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot283.Bonus.ResponseModifier
{
    public class Slot283ProviderRegistrar : CommonProviderRegistrar
    {
        protected override void RegisterSpinProvider(IProviderFactory factory)
        {
            factory.Register<SpinGameResponse, SpinResponse>(new Slot283SpinResponseProvider());
        }

        protected override void RegisterStartGameProvider(IProviderFactory factory)
        {
            // Two types are named StartGameResponse: the API model is the source and the
            // ReelNetAPI one is the target.
            factory.Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new Slot283StartGameResponseProvider());
        }
    }
}
