/*
 * Sets up the Slot200 game's components on the multi-engine state-machine builder. The base setup
 * runs first. One fluent chain on the bootstrapper then removes the common wild activator and
 * moves the footer, landing and reel-engine components. It also adds the Slot200 hotspot, re-spin,
 * sticky-icon, quest and monopoly components. Most steps name an anchor type that must already be
 * in place.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot200.Monopoly;
using TelmeRia.Slot.Slot.Slot200.Quests;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Closes the generic builder over Slot200BuilderModule and holds no state of its own; it only
    /// overrides the component list.
    /// </summary>
    public class Slot200Builder : MultiEngineGameStateMachineIocBuilder<Slot200BuilderModule>
    {
        public Slot200Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Runs before the edits below, so the removals and moves act on the components the
            // base builder set up.
            base.AddComponentsInternal();

            // Each call returns the bootstrapper, and the calls run in written order. The three
            // InsertAfter lines from ScaleComponent onward each anchor on the type placed by the
            // line before. The two indented MoveAfter calls chain MegaWin and then BigWin after
            // the sticky-icon draw-order component added just above them, so reordering these
            // lines changes or breaks the placement. MoveAnimationsAfter comes last because its
            // anchor, MonopolyStarterComponent, is added on the line before it.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<Slot200JackpotComponent, CompositeLandingAnimatorComponent>()
                .InsertAfter<MultiEngineDefaultReelEngineComponent, ReelEngineComponentBase>()
                .AddComponent<Slot200IconCorrector>()
                .AddComponent<Slot200HotspotAnimationComponent>()
                .AddComponent<Slot200ReSpinsAnimationComponent>()
                .AddComponent<Slot200StikyIconAnimatorComponent>()
                .AddComponent<Slot200EnginesSwitcher>()
                .AddComponent<MultiEngineStickyIconsDrawOrderComponent>()
                    .MoveAfter<MegaWinComponent, MultiEngineStickyIconsDrawOrderComponent>()
                    .MoveAfter<BigWinComponent, MegaWinComponent>()

                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<Slot.Slot.Slot137.Slot137SoundComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<WelcomeSoundComponent>()
                .AddComponent<Slot200StickyIconComponent>()
                .AddComponent<HotspotLogicComponent>()

                .AddComponent<Slot200ModelRequestHelperComponent>()
                .AddComponent<Slot200MonopolyControlComponent>()
                .AddComponent<Slot200QuestAnimationComponent>()
                .AddComponent<Slot200QuestsLogicComponent>()

                .AddComponent<Slot200InfoPopupComponent>()
                .AddComponent<MonopolyStarterComponent>()
                .MoveAnimationsAfter<MonopolyStarterComponent>()
            ;
        }
    }
}
