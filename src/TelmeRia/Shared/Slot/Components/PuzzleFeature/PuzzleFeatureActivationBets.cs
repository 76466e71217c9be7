using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Shared.Slot.Components.PuzzleFeature
{
    /// <summary>
    /// The bet ids that open the puzzle feature's collectible levels: the machine's denominations,
    /// lowest first (min, more, max). A machine with fewer denominations repeats its highest one.
    /// </summary>
    public class PuzzleFeatureActivationBets
    {
        public int MinCollectibleBetId { get; }

        public int MoreCollectibleBetId { get; }

        public int MaxCollectibleBetId { get; }

        public PuzzleFeatureActivationBets(IList<int> betIds)
        {
            MinCollectibleBetId = betIds.First();
            MoreCollectibleBetId = betIds.Count > 1 ? betIds[1] : betIds.Last();
            MaxCollectibleBetId = betIds.Last();
        }
    }
}
