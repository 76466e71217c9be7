using System.Collections.Generic;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Shared.Slot.Anticipation
{
    /// <summary>
    /// The anticipation of one reel: the icons it waits for, where the icons that led to it lie,
    /// and whether the reel then landed one of them.
    /// </summary>
    public class ReelAnticipationResult : IReelAnticipationResult
    {
        public int ReelIndex { get; }
        public IList<int> AnticipatedIcons { get; }
        public IList<IconIndex> IconsOnReels { get; }
        public IList<int> AnticipatedLineIndexes { get; }
        public bool IsAnticipationSuccessful { get; set; }

        public ReelAnticipationResult(int reelIndex, IList<int> anticipatedIcons, IList<IconIndex> iconsOnReels, IList<int> anticipatedLineIndexes)
        {
            ReelIndex = reelIndex;
            AnticipatedIcons = anticipatedIcons;
            IconsOnReels = iconsOnReels;
            AnticipatedLineIndexes = anticipatedLineIndexes;
        }
    }
}
