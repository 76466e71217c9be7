using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot;

namespace TelmeRia.Shared.Slot.Components.PuzzleFeature
{
    /// <summary>
    /// Splits the puzzle progress of a lap into the pieces between the checkpoints of the machine's progressive
    /// state (ordered by coordinate). A progress standing on a checkpoint has completed that piece: its relative
    /// progress is 0 and the next piece is the one ahead (100/100, then 0/50). Opening a piece pays the
    /// checkpoint's value times the bet the state gives ("COLLECT_AVG_BET_MULTIPLIER_PRIZE").
    /// </summary>
    public class PuzzleProgressCalculator
    {
        public const string CollectPrizeWinType = "COLLECT_AVG_BET_MULTIPLIER_PRIZE";

        private readonly IList<ProgressiveCheckpoint> _checkpoints;

        private readonly int _progressiveSize;

        public PuzzleProgressCalculator(ProgressiveState progressiveState)
            : this(progressiveState.checkpoints, progressiveState.progressiveSize)
        {
        }

        /// <summary>
        /// Pieces between the given checkpoints only (Slot152's calculator passes those its machine counts).
        /// </summary>
        public PuzzleProgressCalculator(IEnumerable<ProgressiveCheckpoint> checkpoints, int progressiveSize)
        {
            _checkpoints = (checkpoints ?? new List<ProgressiveCheckpoint>()).OrderBy(c => c.coordinate).ToList();
            _progressiveSize = progressiveSize;
        }

        /// <summary>
        /// The last checkpoint the progress has reached, or -1.
        /// </summary>
        public int GetPassedCheckpointIndex(int progress)
        {
            return LastIndex(c => c.coordinate <= progress);
        }

        /// <summary>
        /// The first checkpoint still ahead of the progress, or -1 when every one is reached.
        /// </summary>
        public int GetNextCheckpointIndex(int progress)
        {
            return FirstIndex(c => c.coordinate > progress);
        }

        /// <summary>
        /// The progress made in the piece under way.
        /// </summary>
        public int GetRelativeProgress(int progress)
        {
            return progress - PieceStart(GetPassedCheckpointIndex(progress));
        }

        /// <summary>
        /// The size of the piece under way (the one ahead when the progress stands on a checkpoint).
        /// </summary>
        public int GetNextProgressiveSize(int progress)
        {
            return PieceSize(GetNextCheckpointIndex(progress));
        }

        /// <summary>
        /// The size of the piece the progress counts towards, a piece's own checkpoint included.
        /// </summary>
        public int GetCurrentProgressiveSize(int progress)
        {
            return PieceSize(FirstIndex(c => c.coordinate >= progress));
        }

        /// <summary>
        /// What opening the piece that ends at the progress pays: its checkpoint's value times the state's bet,
        /// 0 when no prize checkpoint stands there.
        /// </summary>
        public double GetPuzzleOpeningPrizeValue(int progress, ProgressiveState progressiveState)
        {
            var checkpoint = _checkpoints.FirstOrDefault(c => c.coordinate == progress && c.winType == CollectPrizeWinType);
            return checkpoint == null ? 0 : checkpoint.ValueAsDouble() * progressiveState.betValue;
        }

        private int PieceSize(int endIndex)
        {
            var end = endIndex == -1 ? _progressiveSize : _checkpoints[endIndex].coordinate;
            var start = PieceStart((endIndex == -1 ? _checkpoints.Count : endIndex) - 1);
            return end - start;
        }

        private int PieceStart(int passedIndex)
        {
            return passedIndex == -1 ? 0 : _checkpoints[passedIndex].coordinate;
        }

        private int FirstIndex(System.Func<ProgressiveCheckpoint, bool> predicate)
        {
            for (var i = 0; i < _checkpoints.Count; i++)
            {
                if (predicate(_checkpoints[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        private int LastIndex(System.Func<ProgressiveCheckpoint, bool> predicate)
        {
            for (var i = _checkpoints.Count - 1; i >= 0; i--)
            {
                if (predicate(_checkpoints[i]))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
