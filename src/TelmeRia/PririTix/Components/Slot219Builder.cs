/*
 * Registers this slot's components on top of the multi-engine state machine builder's defaults,
 * using Slot219BuilderModule. After the base registration, one fluent chain on the shared
 * Bootstrapper removes the common wild activator. It then appends reel engine, landing animation,
 * cash icon, respin, jackpot, denomination, scatter selector and sound components. Much of the set
 * comes from other slots' namespaces, such as Slot137, Slot170 and Slot178, alongside Slot219's
 * own cash, sticky respin icon, scatter selector and denomination panel components. No component
 * is placed relative to another; every addition goes through AddComponent in the order listed.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot170.Animations;
using TelmeRia.Slot.Slot.Slot170.Respins;
using TelmeRia.Slot.Slot.Slot178;
using TelmeRia.Slot.Slot.Slot178.Animation;
using TelmeRia.Slot.Slot.Slot178.Animation.Reference;
using TelmeRia.Slot.Slot.Slot178.Denomination.Popup;
using TelmeRia.Slot.Slot.Slot178.Jackpot;
using TelmeRia.Slot.Slot.Slot219;
using TelmeRia.Slot.Slot.Slot219.Denomination;
using TelmeRia.Slot.Slot.Slot219.IconModel;
using TelmeRia.Slot.Slot.Slot219.ReSpin;
using TelmeRia.Slot.Slot.Slot219.Scatter;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot219Builder : MultiEngineGameStateMachineIocBuilder<Slot219BuilderModule>
    {
        public Slot219Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Base registration must run first so the removal in the chain below has the base set
            // to act on.
            base.AddComponentsInternal();
            // The cash icon components of both Slot219 and Slot137 are added here, as are both
            // Slot178 reference animation components and its free-spin wild replacer.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .AddComponent<MultiEngineDefaultReelEngineComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Slot178StartSlotPopupsComponent>()
                .AddComponent<Slot178SoundComponent>()
                .AddComponent<Slot219IconsCashComponent>()
                .AddComponent<Slot137IconsCashComponent>()
                .AddComponent<MultiEngineStickyIconsDrawOrderComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<Slot178FreeSpinsBgComponent>()
                .AddComponent<Slot219ReSpinStickyIconComponent>()
                .AddComponent<Slot219RegularAnimationIconComponent>()
                .AddComponent<Slot178JackpotComponent>()
                .AddComponent<InfoTooltipComponent>()
                .AddComponent<Slot219ScatterFeatureSelectorComponent>()
                .AddComponent<Slot219DenominationPanelComponent>()
                .AddComponent<Slot178ReferenceFliyngAnimationComponent>()
                .AddComponent<Slot178StaticReferenceAnimationComponent>()
                .AddComponent<Slot178ReferenceFrespinWildReplacerComponent>()
                .AddComponent<Slot170RespinCounterPanelComponent>()
                .AddComponent<Slot170RespinSoundsComponent>()
                .AddComponent<Slot170FrameGlowEffect>()
                .AddComponent<RandomSlotSoundsComponent>();
        }
    }
}
