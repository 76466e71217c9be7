/*
 * Tracks an explosive icon's count, with activated and exploded flags.
 */
namespace Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature
{
    public class ExplosiveIconInfo
    {
        public bool Activated { get; set; }
        public int Count { get; set; }
        public bool Exploded { get; set; }
    }
}
