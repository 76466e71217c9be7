using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Anticipation.ReelAnticipator
{
    /// <summary>
    /// An anticipator node placed in a container for one anticipation: it runs the node's anticipation, and
    /// when anticipation ends takes the node out of the container and disposes it.
    /// </summary>
    public class DisposeReelAnticipator<T> : IReelAnticipator where T : AbstractNode, IReelAnticipator
    {
        private readonly ContainerNode _container;

        private readonly T _anticipator;

        public DisposeReelAnticipator(ContainerNode container, T anticipator)
        {
            _container = container;
            _anticipator = anticipator;
        }

        public void StartAnticipation()
        {
            _anticipator.StartAnticipation();
        }

        public void EndAnticipation()
        {
            _anticipator.EndAnticipation();
            _container.RemoveChild(_anticipator, ComponentRemoveMode.Dispose);
        }
    }
}
