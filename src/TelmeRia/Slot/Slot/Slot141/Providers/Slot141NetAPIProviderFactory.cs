using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot141.Providers
{
    /// <summary>
    /// Slot 141's provider factory: it maps the server's spin and start-game replies with the common
    /// providers, as game 119's family does (no part describes a conversion of its own).
    /// </summary>
    public class Slot141NetAPIProviderFactory : ProviderFactory
    {
        public Slot141NetAPIProviderFactory()
        {
            Register<SpinGameResponse, SpinResponse>(new SpinResponseProvider());
            Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new StartGameResponseProvider());
        }
    }
}
