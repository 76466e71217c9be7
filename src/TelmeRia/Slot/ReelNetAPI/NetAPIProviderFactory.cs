using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.ReelNetAPI
{
    /// <summary>
    /// The provider factory of a machine that has no providers of its own: it starts empty, and the
    /// builder's provider registrar fills it with the common providers (a game's own factory registers
    /// its providers itself).
    /// </summary>
    public class NetAPIProviderFactory : ProviderFactory
    {
    }
}
