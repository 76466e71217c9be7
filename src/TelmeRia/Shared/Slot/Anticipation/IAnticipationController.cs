/*
 * Holds the anticipated icon ids and, from the visible reels, either computes an
 * AnticipationResult or processes them directly.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Anticipation
{
    public interface IAnticipationController
    {
        IList<int> AnticipatedIconIds { get; }

        AnticipationResult CalculateAnticipation(List<List<int>> viewReels);

        void ProcessAnticipation(List<List<int>> viewReels);
    }
}
