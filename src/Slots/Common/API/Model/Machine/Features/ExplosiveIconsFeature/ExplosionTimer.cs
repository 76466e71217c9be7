namespace Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature
{
    /// <summary>
    /// The explosion timer of an explosive icon: its counter, activation and explosion, and
    /// whether it was already on the reels before this spin.
    /// </summary>
    public class ExplosionTimer : ExplosiveIconInfo
    {
        public bool Old { get; set; }
    }
}
