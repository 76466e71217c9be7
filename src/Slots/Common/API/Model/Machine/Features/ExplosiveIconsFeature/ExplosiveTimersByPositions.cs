/*
 * Pairs an integer position with the ExplosionTimer kept for it.
 */
namespace Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature
{
    public class ExplosiveTimersByPositions
    {
        public int Position { get; set; }
        public ExplosionTimer ExplosionTimer { get; set; }
    }
}
