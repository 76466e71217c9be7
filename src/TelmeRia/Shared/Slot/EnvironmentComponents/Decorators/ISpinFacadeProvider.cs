/*
 * Exposes the SpinFacade instance through a read-only property.
 */
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface ISpinFacadeProvider
    {
        SpinFacade SpinFacade { get; }
    }
}
