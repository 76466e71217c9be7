/*
 * Finds the largest rectangle of stack icons on the visible reels. Every width and height from the
 * minimum up to the reel area is tried at every position that fits. A candidate is checked only if
 * it could beat the best so far: it has a larger area, or the same area at a position further
 * left, then higher. The winner is described with its cells and with every stack icon outside it.
 * Invalid is returned when no rectangle qualifies.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Common.SuperStack
{
    /// <summary>
    /// Looks on the visible reels for the largest block of stack icons (wilds) that is at least the
    /// minimum stack size, within the reel area (Width reels, Height rows). Of blocks of the same area
    /// the one nearest the left, then the top, wins. Stack icons outside the block are its additional
    /// icons.
    /// </summary>
    public class ViewReelsSuperStackDetector : BaseStackDetector
    {
        private readonly Size _minStackSize;
        private readonly Size _reelAreaSize;
        private readonly IList<int> _stackIcons;

        public ViewReelsSuperStackDetector(Size minStackSize, Size reelAreaSize, IList<int> stackIcons)
        {
            _minStackSize = minStackSize;
            _reelAreaSize = reelAreaSize;
            _stackIcons = stackIcons;
        }

        public override SuperStackDescription GetSuperStack(SpinResponse response)
        {
            // ViewReels is indexed [reel][row], matching Width as reels and Height as rows.
            var reels = response.ViewReels;
            var best = SuperStackDescription.Invalid;
            var bestArea = 0;

            for (var width = _minStackSize.Width; width <= _reelAreaSize.Width; width++)
            {
                for (var height = _minStackSize.Height; height <= _reelAreaSize.Height; height++)
                {
                    for (var reel = 0; reel + width <= _reelAreaSize.Width; reel++)
                    {
                        for (var row = 0; row + height <= _reelAreaSize.Height; row++)
                        {
                            var area = width * height;
                            // Area and position are tested before IsStack, so the costly scan runs
                            // only for candidates that could win. Example: 2x3 blocks at (0,1) and
                            // (2,0) both have area 6. Once (0,1) is best, (2,0) is skipped because
                            // reel 2 is not left of 0. Between 2x3 and 3x2 at the same point, the
                            // one found first, the narrower, stays.
                            if (area < bestArea || area == bestArea && !IsBefore(reel, row, best.Position)
                                || !IsStack(reels, reel, row, width, height))
                            {
                                continue;
                            }

                            bestArea = area;
                            best = Describe(reels, new Point(reel, row), new Size(width, height));
                        }
                    }
                }
            }

            // Still Invalid when no block reaches the minimum size.
            return best;
        }

        private static bool IsBefore(int reel, int row, Point position)
        {
            // X is the reel and Y the row: further left wins, and on the same reel the higher row
            // wins.
            return reel < position.X || reel == position.X && row < position.Y;
        }

        private bool IsStack(List<List<int>> reels, int reel, int row, int width, int height)
        {
            for (var r = reel; r < reel + width; r++)
            {
                for (var l = row; l < row + height; l++)
                {
                    // A single cell that is not a stack icon rejects the whole rectangle.
                    if (!_stackIcons.Contains(reels[r][l]))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private SuperStackDescription Describe(List<List<int>> reels, Point position, Size size)
        {
            var stackIcons = new List<IconInfo>();
            var additionalIcons = new List<IconInfo>();
            // Scans the whole reel area, so every cell is either in the block or tested as an
            // additional stack icon.
            for (var r = 0; r < _reelAreaSize.Width; r++)
            {
                for (var l = 0; l < _reelAreaSize.Height; l++)
                {
                    var inBlock = r >= position.X && r < position.X + size.Width && l >= position.Y && l < position.Y + size.Height;
                    if (inBlock)
                    {
                        stackIcons.Add(new IconInfo(r, l, reels[r][l]));
                    }
                    else if (_stackIcons.Contains(reels[r][l]))
                    {
                        additionalIcons.Add(new IconInfo(r, l, reels[r][l]));
                    }
                }
            }

            // The symbol at the block's top-left cell is reported as the stack's symbol.
            return new SuperStackDescription(true, position, size, reels[position.X][position.Y], stackIcons, additionalIcons);
        }
    }
}
