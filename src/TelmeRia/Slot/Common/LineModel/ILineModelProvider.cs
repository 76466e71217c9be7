/*
 * Creates a line model from a scene component, a resource factory and a resource naming
 * convention.
 */
using TelmeRia.Core.Lines;
using Monosyne.Components;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Common.LineModel
{
    public interface ILineModelProvider
    {
        ILineModel Create(GameComponent scene, IResourceFactory resourceFactory, IResourceNameConvention resourceConvention);
    }
}
