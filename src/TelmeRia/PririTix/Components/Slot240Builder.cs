/*
 * Configures the Slot240 multi-engine component set. After the base call it removes the wild
 * activator and both the big and mega win components, then appends slot-specific free-spin, reel
 * and sound components. It places the two extra-win components after ScaleComponent and puts the
 * rapid jackpots component ahead of ExtraWinComponent. That last step anchors on a type inserted
 * by the step before it.
 */
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot240.FreeSpins;
using TelmeRia.Slot.Slot.Slot240.Rapids;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot240Builder : MultiEngineGameStateMachineIocBuilder<Slot240BuilderModule>
    {
        public Slot240Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // The big and mega win components are removed outright here rather than replaced.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<BigWinComponent>()
                .RemoveComponent<MegaWinComponent>();

            // Here the reel engine add takes no argument and uses the Slot218 multi-engine
            // variant.
            Bootstrapper
                .AddComponent<StartSlotPopupComponent>()
                .AddComponent<SpinStopFooterDecoratorComponent>()
                .AddComponent<Slot218MultiEngineDefaultReelEngineComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<Slot240FreeSpinsAnimatorWrapper>()
                .AddComponent<Slot240SpinnedReelsComponent>()
                .AddComponent<Slot240FreeSpinsComponent>()
                .AddComponent<MultiEngineIconsDrawOrderComponent>()
                .AddComponent<Slot137SoundComponent>();

            Bootstrapper
                .InsertAfter<ExtraWinComponent, ScaleComponent>()
                .InsertAfter<ExtraWinAfterBonusComponent, ScaleComponent>();

            // This must stay after the InsertAfter block, since that block is what places
            // ExtraWinComponent.
            Bootstrapper
                .InsertBefore<Slot240RapidJackpotsComponent, ExtraWinComponent>();
        }
    }
}
