using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.ReelNetAPI
{
    /// <summary>
    /// Registers the common spin, start-game and scatter providers; a machine overrides either step to put
    /// its own provider in its place.
    /// </summary>
    public class CommonProviderRegistrar : IProviderRegistrar
    {
        public void RegisterProviders(IProviderFactory providerFactory)
        {
            RegisterSpinProvider(providerFactory);
            RegisterStartGameProvider(providerFactory);
            providerFactory.Register<ScatterMiniGameMessage, ScatterResponse>(new ScatterGameResponseProvider());
        }

        protected virtual void RegisterSpinProvider(IProviderFactory factory)
        {
            factory.Register<SpinGameResponse, SpinResponse>(new SpinResponseProvider());
        }

        protected virtual void RegisterStartGameProvider(IProviderFactory factory)
        {
            factory.Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new StartGameResponseProvider());
        }
    }
}
