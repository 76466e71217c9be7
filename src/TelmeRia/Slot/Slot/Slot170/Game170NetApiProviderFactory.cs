/*
 * Registers the converters that turn server machine messages into this slot's client responses,
 * one per pair of server and client types.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.Slot.Slot170.Helpers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot170
{
    internal class Game170NetApiProviderFactory : ProviderFactory
    {
        public Game170NetApiProviderFactory()
        {
            // Both the spin and start-game providers get the StickyIconHelper read from this one
            // helper, so sticky positions recorded by one conversion are seen by the other.
            var helper = new Slot170Helper(new Slot170StickyIconHelper());
            Register<SpinGameResponse, SpinResponse>(new Slot170SpinResponseProvider( helper.StickyIconHelper));
            Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new Slot170StartGameResponseProvider(helper.StickyIconHelper));
            Register<ScatterMiniGameMessage, ScatterResponse>(new ScatterGameResponseProvider());
        }
    }
}
