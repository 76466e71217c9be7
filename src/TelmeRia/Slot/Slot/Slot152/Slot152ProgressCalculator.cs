using System.Linq;
using Slots.Common.API.Model.Machine;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;

namespace TelmeRia.Slot.Slot.Slot152
{
    /// <summary>
    /// The progress bar's pieces between the checkpoints of a progressive state, as the puzzle calculator
    /// cuts them, over only the checkpoints the machine counts (every one here; Slot166 keeps its prize,
    /// mini-game and bonus-game ones). A checkpoint index is null while no counted checkpoint is reached.
    /// </summary>
    public class Slot152ProgressCalculator
    {
        private readonly PuzzleProgressCalculator _pieces;

        public Slot152ProgressCalculator(ProgressiveState progressiveState)
        {
            // The filter reads only the checkpoint, so a subclass's override is safe to call here.
            var checkpoints = progressiveState.checkpoints?.Where(IsProgressiveCheckpoint).ToList();
            _pieces = new PuzzleProgressCalculator(checkpoints, progressiveState.progressiveSize);
        }

        /// <summary>
        /// The last counted checkpoint the progress has reached, or null.
        /// </summary>
        public int? GetPassedCheckpointIndex(int progress)
        {
            var index = _pieces.GetPassedCheckpointIndex(progress);
            return index == -1 ? (int?)null : index;
        }

        /// <summary>
        /// The progress made in the piece under way.
        /// </summary>
        public int GetRelativeProgress(int progress)
        {
            return _pieces.GetRelativeProgress(progress);
        }

        /// <summary>
        /// The size of the piece under way (the one ahead when the progress stands on a checkpoint).
        /// </summary>
        public int GetNextProgressiveSize(int progress)
        {
            return _pieces.GetNextProgressiveSize(progress);
        }

        /// <summary>
        /// The size of the piece the progress counts towards, a piece's own checkpoint included.
        /// </summary>
        public int GetCurrentProgressiveSize(int progress)
        {
            return _pieces.GetCurrentProgressiveSize(progress);
        }

        protected virtual bool IsProgressiveCheckpoint(ProgressiveCheckpoint checkpoint) => true;
    }
}
