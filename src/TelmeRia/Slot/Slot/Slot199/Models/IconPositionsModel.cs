using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// The cells an overlay icon covers on one reel: it starts at RootPosition (reel Reel, line Line)
    /// and grows down the reel, one cell at a time, up to MaxPositionsCount cells. Positions are cell
    /// indexes of the field (line * reel count + reel). Two models are equal when they start at the
    /// same cell.
    /// </summary>
    public class IconPositionsModel
    {
        private readonly List<int> _positions;

        public int Reel { get; }

        public int Line { get; }

        public TransformationType TransformationType { get; }

        public int MaxPositionsCount { get; }

        public IReadOnlyList<int> Positions => _positions;

        public int RootPosition => _positions[0];

        public int TailPosition => _positions[_positions.Count - 1];

        public int PositionsCount => _positions.Count;

        /// <summary>
        /// How many more cells the icon may still take.
        /// </summary>
        public int PositionsAmountToComplete => MaxPositionsCount - PositionsCount;

        public bool IsCanBeResized => PositionsAmountToComplete > 0;

        public IconPositionsModel(int reel, int line, TransformationType transformationType, int maxPositionsCount, int rootPosition)
            : this(reel, line, transformationType, maxPositionsCount, new List<int> { rootPosition })
        {
        }

        private IconPositionsModel(int reel, int line, TransformationType transformationType, int maxPositionsCount, List<int> positions)
        {
            Reel = reel;
            Line = line;
            TransformationType = transformationType;
            MaxPositionsCount = maxPositionsCount;
            _positions = positions;
        }

        public void AddPosition(int position)
        {
            if (!_positions.Contains(position))
                _positions.Add(position);
        }

        public void AddPositions(params int[] positions)
        {
            foreach (var position in positions)
                AddPosition(position);
        }

        public IconPositionsModel Clone()
        {
            return new IconPositionsModel(Reel, Line, TransformationType, MaxPositionsCount, _positions.ToList());
        }

        public override bool Equals(object obj)
        {
            return obj is IconPositionsModel other && other.RootPosition == RootPosition;
        }

        public override int GetHashCode()
        {
            return RootPosition;
        }
    }
}
