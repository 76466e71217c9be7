/*
 * Merges per-reel results from every inner controller and hands only the merged result to the
 * provider; the inner controllers' own ProcessAnticipation is not called.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Shared.Slot.Anticipation
{
    /// <summary>
    /// Several controllers as one: their results go to the provider together. When two of them
    /// anticipate the same reel, the one listed first keeps it.
    /// </summary>
    public class CompositeAnticipationController : IAnticipationController
    {
        private readonly IList<IAnticipationController> _controllers;
        private readonly IAnticipationProvider _anticipationProvider;

        /// <summary>
        /// Rebuilt on each read: the union of every inner controller's icon ids, with duplicates
        /// dropped.
        /// </summary>
        public IList<int> AnticipatedIconIds => _controllers.SelectMany(c => c.AnticipatedIconIds).Distinct().ToList();

        public CompositeAnticipationController(IList<IAnticipationController> controllers,
            IAnticipationProvider anticipationProvider)
        {
            _controllers = controllers;
            _anticipationProvider = anticipationProvider;
        }

        public AnticipationResult CalculateAnticipation(List<List<int>> viewReels)
        {
            // GroupBy keeps source order, so First is the earliest controller's result. Example: A
            // gives reels 2 and 3, B gives 3 and 4; the result is 2 and 3 from A, then 4 from B.
            var reelResults = _controllers
                .SelectMany(c => c.CalculateAnticipation(viewReels).ReelResults)
                .GroupBy(r => r.ReelIndex)
                .Select(g => g.First())
                .OrderBy(r => r.ReelIndex)
                .ToList();

            return new AnticipationResult(reelResults);
        }

        public void ProcessAnticipation(List<List<int>> viewReels)
        {
            _anticipationProvider.Update(CalculateAnticipation(viewReels));
        }
    }
}
