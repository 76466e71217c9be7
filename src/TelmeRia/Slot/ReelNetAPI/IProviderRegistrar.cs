/*
 * Registers providers into the provider factory it is given.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.ReelNetAPI
{
   public interface IProviderRegistrar
   {
      void RegisterProviders(IProviderFactory providerFactory);
   }
}
