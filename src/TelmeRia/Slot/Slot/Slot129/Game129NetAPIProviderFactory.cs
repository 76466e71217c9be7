using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot129
{
    /// <summary>
    /// The provider factory the machines of game 129's family register: it maps the server's spin
    /// and start-game replies with the common providers (no part describes a conversion of its own).
    /// </summary>
    public class Game129NetAPIProviderFactory : ProviderFactory
    {
        public Game129NetAPIProviderFactory()
        {
            Register<SpinGameResponse, SpinResponse>(new SpinResponseProvider());
            Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new StartGameResponseProvider());
        }
    }
}
