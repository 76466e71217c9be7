using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace Slots.Common.Scene.Components
{
    /// <summary>
    /// The scenes and popups on screen, one above the other in the order they came.
    /// </summary>
    public interface IComponentManager
    {
        Game Game { get; }

        void Add(AbstractNode component, ComponentOption option);

        /// <summary>Takes the component off the screen; it is disposed only with ComponentRemoveMode.Dispose.</summary>
        void Remove(AbstractNode component, ComponentRemoveMode mode = ComponentRemoveMode.ByReparent);

        /// <summary>Whether a component above this one that is not transparent takes its input.</summary>
        bool IsCovered(AbstractNode component);
    }
}
