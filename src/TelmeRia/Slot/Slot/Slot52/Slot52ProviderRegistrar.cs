/*
 * Routes spin-response conversion from SpinGameResponse to SpinResponse through
 * Slot52SpinResponseProvider by overriding the registrar's spin-provider step.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot52
{
    public class Slot52ProviderRegistrar : CommonProviderRegistrar
    {
        protected override void RegisterSpinProvider(IProviderFactory factory)
        {
            factory.Register<SpinGameResponse, SpinResponse>(new Slot52SpinResponseProvider());
        }
    }
}
