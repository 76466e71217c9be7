/*
 * Registers this slot's components over the multi-engine state machine builder, using
 * Slot223BuilderModule. After base registration it removes the common wild activator and appends
 * reel engine, sound, free-spin, sticky icon, landing and draw-order components. Last, it places
 * the progressive and jackpot components ahead of MegaWinComponent.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot223;
using TelmeRia.Slot.Slot.Slot223.Progressive;
using TelmeRia.Slot.Slot.Slot223.ScatterGame;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot223Builder : MultiEngineGameStateMachineIocBuilder<Slot223BuilderModule>
    {
        public Slot223Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<AlternativeAutoSpinsSoundComponent>()
                .AddComponent<Slot203JackpotTooltipComponent>()
                .AddComponent<StartSlotPopupComponent>()
                .AddComponent<Slot223FreeSpinsSelectorComponent>()
                .AddComponent<Slot223StickyIconComponent>()
                .AddComponent<WelcomeSoundComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<AdditionalFreeSpinsBgComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<MultiEngineIconsDrawOrderComponent>()
                ;
            // The progressive component is placed first because the jackpot insert uses it as its
            // anchor, so these two calls must keep this order. Together they aim for jackpot, then
            // progressive, then MegaWinComponent.
            Bootstrapper
                .InsertBefore<Slot223ProgressiveComponent, MegaWinComponent>()
                .InsertBefore<Slot223JackpotComponent, Slot223ProgressiveComponent>();
        }
    }
}
