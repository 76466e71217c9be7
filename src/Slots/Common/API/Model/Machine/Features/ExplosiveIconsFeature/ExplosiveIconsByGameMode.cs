using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature
{
    /// <summary>
    /// The explosive icons feature of one game mode ("REGULAR_SPIN", "FREE_SPIN"), by bet.
    /// </summary>
    public class ExplosiveIconsByGameMode
    {
        public string GameMode { get; set; }
        public List<ExplosiveIcons> ExplosionTimersByBets { get; set; }
    }
}
