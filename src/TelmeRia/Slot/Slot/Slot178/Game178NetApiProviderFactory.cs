using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// The provider factory of slot 178: the common spin and start-game providers and the scatter mini game
    /// provider its feature selector's scatter requests answer through (as the 137 family's factories).
    /// </summary>
    internal class Game178NetApiProviderFactory : ProviderFactory
    {
        public Game178NetApiProviderFactory()
        {
            Register<SpinGameResponse, SpinResponse>(new SpinResponseProvider());
            Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new StartGameResponseProvider());
            Register<ScatterMiniGameMessage, ScatterResponse>(new ScatterGameResponseProvider());
        }
    }
}
