/*
 * Exposes several icon models as a read-only collection of IIconModel.
 */
using System.Collections.ObjectModel;
using ReelsEngine;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface IMultiIconModel
    {
        ReadOnlyCollection<IIconModel> IconModels { get; }
    }
}
