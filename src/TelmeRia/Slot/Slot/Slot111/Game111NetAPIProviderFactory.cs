using TelmeRia.Slot.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot111
{
    /// <summary>
    /// The provider factory of Slot111 and Slot126: no part describes providers of their own, so the common
    /// ones that the provider registrar gives stand for them.
    /// </summary>
    public class Game111NetAPIProviderFactory : NetAPIProviderFactory
    {
    }
}
