using TelmeRia.Slot.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// The provider factory of slot 178: the common spin, start-game and scatter providers that the provider
    /// registrar gives (its feature selector's scatter requests answer through the scatter one).
    /// </summary>
    internal class Game178NetApiProviderFactory : NetAPIProviderFactory
    {
    }
}
