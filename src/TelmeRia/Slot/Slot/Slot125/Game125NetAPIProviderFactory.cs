/*
 * Registers three providers with the base provider factory, each keyed by a server message type
 * and its matching response type: one for spins, one for game start and one for scatter
 * mini-games. Only the start-game provider receives the Slot125 config.
 */
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.Slot.Slot125.Config;
using TelmeRia.Core.ReelNetAPI;
using ScatterResponse = TelmeRia.Core.ReelNetAPI.ScatterResponse;
using SpinResponse = TelmeRia.Core.ReelNetAPI.SpinResponse;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.Slot.Slot125
{
    internal class Game125NetAPIProviderFactory : ProviderFactory
    {
        public Game125NetAPIProviderFactory(Slot125Config slotConfig)
            : base()
        {
            Register<global::Slots.Common.API.Model.Machine.SpinGameResponse, SpinResponse>(new SpinResponseProvider());
            // The slot config is handed to this provider at construction, so every start-game
            // response it handles sees the same config object.
            Register<global::Slots.Common.API.Model.Machine.StartGameResponse, StartGameResponse>(new Slot125StartGameResponseProvider(slotConfig));
            Register<global::Slots.Common.API.Model.Machine.ScatterMiniGameMessage, ScatterResponse>(new ScatterGameResponseProvider());
        }
    }
}
