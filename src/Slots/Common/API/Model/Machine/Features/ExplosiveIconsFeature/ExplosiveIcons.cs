using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature
{
    /// <summary>
    /// The explosive icon timers of one bet, by reel position (read by Slot260's feature provider).
    /// </summary>
    public class ExplosiveIcons
    {
        public int BetId { get; set; }
        public List<ExplosiveTimersByPositions> ExplosionTimersByPositions { get; set; }
    }
}
