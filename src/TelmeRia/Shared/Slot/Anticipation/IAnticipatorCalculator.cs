/*
 * Turns anticipated icon ids and the visible reel grid into per-reel anticipation results.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Anticipation
{
    public interface IAnticipatorCalculator
    {
        IList<IReelAnticipationResult> Calculate(IList<int> anticipatedIcons, List<List<int>> viewReels);
    }
}
