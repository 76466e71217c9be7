/*
 * Maps three server message types to the game's response types; the spin and start-game converters
 * share one Slot184Config, so both apply the same per-stage icon tables.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot184
{
    internal class Slot184ProviderFactory : ProviderFactory
    {
        public Slot184ProviderFactory(Slot184Config config)
        {
            Register<SpinGameResponse, SpinResponse>(new Slot184SpinResponceProvider(config));
            Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new Slot184StartGameResponseProvider(config));
            Register<ScatterMiniGameMessage, ScatterResponse>(new ScatterGameResponseProvider());
        }
    }
}
