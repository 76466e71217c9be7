/*
 * Checks whether the expandable reel feature applies to the visible reels for a given fake icon
 * and disabled line, maps each reel to a format, and turns visible indexes into positions with an
 * optional offset that defaults to 0.
 */
using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal interface IExpandableReelOperation
    {
        bool IsFeatureEnable(List<List<int>> viewReels, int fakeIconId, int disableLine);
        Dictionary<int, int> ReelFormat(List<List<int>> viewReels, int fakeIconId, int disableLine);
        Dictionary<int, Vector2D> ChangeVisibleEntities(Dictionary<int, int> visibleIndexes, int sloLines, Vector2D symbolSize, int offset = 0);
    }
}
