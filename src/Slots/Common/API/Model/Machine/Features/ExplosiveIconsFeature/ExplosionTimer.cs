namespace Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature
{
    public class ExplosionTimer
    {
        public bool Exploded { get; set; }
        public bool Old { get; set; }
    }
}
