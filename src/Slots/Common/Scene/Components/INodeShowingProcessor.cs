using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace Slots.Common.Scene.Components
{
    /// <summary>
    /// An animation a node plays as it comes on screen and, backwards, as it goes.
    /// </summary>
    public interface INodeShowingProcessor
    {
        Task ShowAsync(AbstractNode node, CancellationToken cancellationToken);

        Task HideAsync(AbstractNode node, CancellationToken cancellationToken);
    }
}
