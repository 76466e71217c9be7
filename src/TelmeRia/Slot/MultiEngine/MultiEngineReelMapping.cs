using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using Monosyne;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// Where one engine of a multi-engine slot lies in the spin response: Bounds are its reels (X,
    /// Width) and lines (Y, Height) in the response's view reels of FieldSize, the win-lines mapping
    /// picks its win lines, and the detector tells whether it takes part in a spin.
    /// </summary>
    public class MultiEngineReelMapping
    {
        private readonly WinLinesMapping _winLinesMapping;
        private readonly IActivityEngineDetector _activityEngineDetector;

        public Rectangle Bounds { get; }
        public Size FieldSize { get; }

        /// <summary>
        /// The engine's icon positions in the field (keys) to its own positions (values), in the engine's order.
        /// </summary>
        public IReadOnlyDictionary<int, int> IndexesMapping { get; }

        public MultiEngineReelMapping(Rectangle engineBounds, Size fieldSize, WinLinesMapping winLinesMapping, IActivityEngineDetector activityEngineDetector)
        {
            Bounds = engineBounds;
            FieldSize = fieldSize;
            _winLinesMapping = winLinesMapping;
            _activityEngineDetector = activityEngineDetector;
            IndexesMapping = Enumerable.Range(0, Bounds.Width * Bounds.Height).ToDictionary(
                i => (Bounds.Y + i / Bounds.Width) * FieldSize.Width + Bounds.X + i % Bounds.Width);
        }

        /// <summary>
        /// The engine's own view reels, cut out of the response's view reels.
        /// </summary>
        public List<List<int>> ExtractSubViewReels(List<List<int>> viewReels)
        {
            return viewReels.Skip(Bounds.X).Take(Bounds.Width)
                .Select(reel => reel.GetRange(Bounds.Y, Bounds.Height))
                .ToList();
        }

        /// <summary>
        /// The response's win lines that belong to the engine, numbered as the engine numbers them.
        /// </summary>
        public List<Line> ExtractSubWinLines(List<Line> winLines)
        {
            return winLines.Where(line => _winLinesMapping.Contains(line.LineIndex))
                .Select(line => new Line
                {
                    LineIndex = _winLinesMapping.ToEngineLineIndex(line.LineIndex),
                    IconsIndexes = ToEnginePositions(line.IconsIndexes),
                    WinAmount = line.WinAmount,
                    IsScatter = line.IsScatter,
                    IsBonus = line.IsBonus,
                    FreeSpinsCount = line.FreeSpinsCount
                })
                .ToList();
        }

        /// <summary>
        /// Icon positions count reel by reel along each line of the field (reel = position % width,
        /// line = position / width); the engine's positions count the same way inside its bounds,
        /// and positions outside them are left out.
        /// </summary>
        private List<int> ToEnginePositions(List<int> positions)
        {
            return positions.Where(IndexesMapping.ContainsKey).Select(p => IndexesMapping[p]).ToList();
        }

        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return _activityEngineDetector.IsActive(ExtractSubViewReels(viewReels), current, previous);
        }
    }
}
