using System.Threading;

namespace Slots.Common.StagesBase
{
    /// <summary>
    /// A stage of the game (lobby, slot, ...): its screen, and a token cancelled when the game leaves it.
    /// </summary>
    public interface IStage
    {
        CancellationToken StageCancellationToken { get; }

        IViewContext Screen { get; }
    }
}
