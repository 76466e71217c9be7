using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Features
{
    /// <summary>
    /// One reel nudge of the NUDGING_FEATURE: the reel, the tape position it stopped at and the one
    /// it slides to (the sign of the difference is the direction), and the icons it shows from the top
    /// once nudged (the reel's win tape).
    /// </summary>
    public class ReelNudgingItem
    {
        public int ReelId { get; set; }

        public int StartPosition { get; set; }

        public int EndPosition { get; set; }

        public IList<int> NudgingIcons { get; set; }
    }
}
