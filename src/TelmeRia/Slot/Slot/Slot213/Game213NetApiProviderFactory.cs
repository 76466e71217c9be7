/*
 * Registers one converter per pair of server message type and client response type for slot 213.
 * Spin messages use a slot-specific converter built from the config, while start game and scatter
 * messages use shared converters.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot213;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot213
{
    internal class Game213NetApiProviderFactory : ProviderFactory
    {
        public Game213NetApiProviderFactory(Slot213Config slotConfig)
        {
            Register<SpinGameResponse, SpinResponse>(new Slot213SpinResponseProvider(slotConfig));
            Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new StartGameResponseProvider());
            Register<ScatterMiniGameMessage, ScatterResponse>(new ScatterGameResponseProvider());
        }
    }
}
