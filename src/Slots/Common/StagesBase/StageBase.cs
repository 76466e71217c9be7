using System.Threading;
using System.Threading.Tasks;

namespace Slots.Common.StagesBase
{
    /// <summary>
    /// A stage of the game: the screen its popups are shown in and its work, which runs while the game is in
    /// it and is cancelled when the game leaves it.
    /// </summary>
    public abstract class StageBase : IStage
    {
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();

        protected StageBase(IViewContext screen)
        {
            Screen = screen;
        }

        public CancellationToken StageCancellationToken => _cancellation.Token;

        public IViewContext Screen { get; }

        /// <summary>
        /// Runs once the game is in the stage; completes when the stage's own work is done.
        /// </summary>
        public abstract Task EnterAsync();

        /// <summary>
        /// The game has left the stage: its work is cancelled.
        /// </summary>
        public virtual void Exit()
        {
            _cancellation.Cancel();
        }
    }
}
