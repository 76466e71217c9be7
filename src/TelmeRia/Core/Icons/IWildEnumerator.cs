/*
 * Wild placement queries: a wild size, an icon position from a line and wild count, and an icon
 * index from view reels.
 */
using System.Collections.Generic;

namespace TelmeRia.Core.Icons
{
    public interface IWildEnumerator
    {
        int WildSize { get; }

        int GetIconPosition(int lineIndex, int wildCount);

        int GetIconIndex(int icon, int reelIndex, List<List<int>> viewReels);
    }
}
