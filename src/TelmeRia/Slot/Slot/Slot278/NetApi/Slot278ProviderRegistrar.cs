/*
 * Customises the common provider registrar by overriding only the start-game step. As a result,
 * the API StartGameResponse is converted to the Core.ReelNetAPI type by
 * Slot278StartGameResponseProvider.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI;
using Slots.Common.API.Model.Machine;
using StartGameResponse = Slots.Common.API.Model.Machine.StartGameResponse;

namespace TelmeRia.Slot.Slot.Slot278.NetApi
{
    public class Slot278ProviderRegistrar : CommonProviderRegistrar
    {
        protected override void RegisterStartGameProvider(IProviderFactory factory)
        {
            factory.Register<StartGameResponse, Core.ReelNetAPI.StartGameResponse>(new Slot278StartGameResponseProvider());
        }
    }
}
