/*
 * Describes one reel's anticipation: its index, the anticipated line indexes and icons, whether it
 * succeeded, and the IconIndex entries on the reels.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Shared.Slot.Anticipation
{
    public interface IReelAnticipationResult
    {
        int ReelIndex { get; }
        
        IList<int> AnticipatedLineIndexes { get; }
        
        IList<int> AnticipatedIcons { get; }

        bool IsAnticipationSuccessful { get; }
        
        IList<IconIndex> IconsOnReels { get; }
    }
}
