using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot188;

namespace TelmeRia.Slot.Slot.Slot113
{
    /// <summary>
    /// Machine 113's wild reels: a reel that the requested spin fills with the reel wild
    /// (Slot113Helper.RandomWildReelIconId) shows its wild indicator. The feature runs on every
    /// spin; the indicators of the spin before go back to default when the next one is requested.
    /// </summary>
    internal class Slot113WildReelComponent : WildReelComponent
    {
        public Slot113WildReelComponent() : base(Slot113Helper.RandomWildReelIconId)
        {
            IsFeatureActive = true;
        }

        protected override void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            HideWildIndicatorsIcons();
            base.OnMakeRequest(current, previous);
        }
    }
}
