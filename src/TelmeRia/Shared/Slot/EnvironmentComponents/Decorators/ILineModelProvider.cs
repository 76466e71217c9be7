/*
 * Exposes a single ILineModel through a read-only property.
 */
using TelmeRia.Core.Lines;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface ILineModelProvider
    {
        ILineModel LineModel { get; }
    }
}
