using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot155
{
    /// <summary>
    /// Maps the spin and start-game messages to Slot155's providers, which rewrite the reels while respins run.
    /// </summary>
    public class Slot155NetAPIProviderFactory : ProviderFactory
    {
        public Slot155NetAPIProviderFactory()
        {
            Register<SpinGameResponse, SpinResponse>(new Slot155SpinResponseProvider());
            Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new Slot155StartGameResponseProvider());
        }
    }
}
