/*
 * Picks a set of distinct random grid cells, each tagged with one fixed icon id, for walking
 * icons. SetIconsCount must be called first; while the count is 0, GetData returns an empty list.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.WalkingIcons;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot261.WalkingIcons;

public class Slot261RandomWalkingIconsDataProvider : IWalkingIconsDataProvider
{
    private readonly int _iconId;
    private readonly int _reelCount;
    private readonly int _lineCount;

    private int _iconsCount;

    public Slot261RandomWalkingIconsDataProvider(int iconId, int reelCount, int lineCount)
    {
        _iconId = iconId;
        _reelCount = reelCount;
        _lineCount = lineCount;
    }

    public void SetIconsCount(int count)
    {
        _iconsCount = count;
    }

    public IList<IconIndex> GetData()
    {
        var indexes = new List<IconIndex>();
        // One probe is reused for every draw and only copies are stored, so changing its Reel and
        // Line leaves stored entries as they are.
        var index = new IconIndex(0, 0, _iconId);

        // Repeats until the list holds count distinct cells, so count must be at most reelCount ×
        // lineCount, e.g. 20 for 5 reels and 4 lines, for the loop to finish.
        while (indexes.Count < _iconsCount)
        {
            index.Reel = RandomUtils.Next(0, _reelCount);
            index.Line = RandomUtils.Next(0, _lineCount);

            // A cell already picked, as judged by IconIndex equality, is dropped and drawn again.
            if (indexes.Contains(index))
                continue;

            var newIndex = new IconIndex(index.Reel, index.Line, index.DrawableIndex);
            indexes.Add(newIndex);
        }

        return indexes;
    }
}
