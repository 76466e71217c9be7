/*
 * Builds Slot154 from the Slot144 build by inserting a breaking-tiles component after the landing
 * animator and a run of two components after the Slot144 wild icon animation.
 */
using TelmeRia.Core.Lines;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot154.BreakingTiles;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Slot.Slot.Slot144;

namespace TelmeRia.PririTix.Components
{
    public class Slot154Builder : Slot144Builder<TelmeRia.Slot.BootstrapperModules.Slot154BuilderModule>
    {
        public Slot154Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            // The third insertion anchors on the second, so the feature blast panel sits directly
            // behind the custom anticipators reel sound model.
            Bootstrapper
                .InsertAfter<Slot154BreakingTilesComponent, CompositeLandingAnimatorComponent>()
                .InsertAfter<CustomAnticipatorsReelSoundModelComponent, Slot144WildIconAnimationComponent>()
                .InsertAfter<Slot154FeatureBlastPanelComponent, CustomAnticipatorsReelSoundModelComponent>();
        }
    }
}
