using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Shared.Slot.Anticipation
{
    /// <summary>
    /// The anticipation of one spin: a result for each reel that anticipates, none for the others.
    /// </summary>
    public class AnticipationResult
    {
        public IList<IReelAnticipationResult> ReelResults { get; }

        public AnticipationResult(IList<IReelAnticipationResult> reelResults)
        {
            ReelResults = reelResults;
        }

        /// <summary>
        /// The reel's result, or null when the reel does not anticipate.
        /// </summary>
        public IReelAnticipationResult GetReelResult(int reelIndex)
        {
            return ReelResults.FirstOrDefault(r => r.ReelIndex == reelIndex);
        }
    }
}
