/*
 * Runs ViewReelsSuperStackDetector on built view reels, each inner array being one reel from top
 * to bottom, with 10 and 11 treated as wild ids.
 */
using System.Collections.Generic;
using Monosyne;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common.SuperStack;
using Xunit;

namespace BrivaRix.Tests.Jackpot
{
    public class SuperStackTests
    {
        private static SpinResponse Reels(params int[][] reels)
        {
            var viewReels = new List<List<int>>();
            foreach (var reel in reels)
            {
                viewReels.Add(new List<int>(reel));
            }

            return new SpinResponse {ViewReels = viewReels};
        }

        [Fact]
        public void TheLargestWildBlockIsTheStackAndOtherWildsAreAdditional()
        {
            var detector = new ViewReelsSuperStackDetector(new Size(2, 2), new Size(5, 3), new List<int> {10, 11});

            // Reels 1 to 3 are wild in every row, which forms a 3×3 block at column 1, row 0. The
            // wilds left over are reel 0 row 2 and reel 4 row 1.
            var stack = detector.GetSuperStack(Reels(new[] {1, 2, 10}, new[] {11, 10, 10}, new[] {10, 10, 10}, new[] {10, 10, 10}, new[] {4, 10, 6}));

            Assert.True(stack.IsValid);
            Assert.Equal(new Point(1, 0), stack.Position);
            Assert.Equal(new Size(3, 3), stack.Size);
            // The block mixes 10 and 11, and the test expects the stack to report 11.
            Assert.Equal(11, stack.IconId);
            // 9 is the 3×3 block; the 2 additional icons are the wilds outside it.
            Assert.Equal(9, stack.StackIcons.Count);
            Assert.Equal(2, stack.AdditionalIcons.Count);
        }

        [Fact]
        public void NoBlockOfTheMinimumSizeIsNoStack()
        {
            // The 3×3 minimum equals the whole 3×3 grid, so only a fully wild grid could form a
            // stack.
            var detector = new ViewReelsSuperStackDetector(new Size(3, 3), new Size(3, 3), new List<int> {10});

            // The centre icon 1 breaks the only possible 3×3 block, so no stack is found.
            Assert.False(detector.GetSuperStack(Reels(new[] {10, 10, 10}, new[] {10, 1, 10}, new[] {10, 10, 10})).IsValid);
        }
    }
}
