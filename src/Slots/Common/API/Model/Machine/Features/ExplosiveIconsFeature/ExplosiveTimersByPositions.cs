namespace Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature
{
    public class ExplosiveTimersByPositions
    {
        public ExplosionTimer ExplosionTimer { get; set; }
    }
}
