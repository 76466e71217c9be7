/*
 * Configures this slot's component set on top of the multi-engine state machine builder's
 * defaults, using Slot214BuilderModule. AddComponentsInternal first lets the base class register
 * its components. It then drops the common wild activator and places each slot-specific component
 * relative to one already present, all in one fluent chain on the shared Bootstrapper. Most calls
 * anchor on the component placed by the call just before them. The chain therefore forms a few
 * ordered runs hanging off base components such as BaseGameLogicComponent, ExperienceComponent and
 * ReelsTouchAreaComponent.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot214;
using TelmeRia.Slot.Slot.Slot214.Animations;
using TelmeRia.Slot.Slot.Slot214.Features;
using TelmeRia.Slot.Slot.Slot214.Moving;
using TelmeRia.Slot.Slot.Slot214.Switcher;
using TelmeRia.Slot.Slot.Slot214.Progress;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot214Builder : MultiEngineGameStateMachineIocBuilder<Slot214BuilderModule>
    {
        public Slot214Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Runs first so the base components exist before they are removed, moved or used as
            // anchors below.
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>();
            // The footer is moved before the footer sound first, because the next call anchors the
            // preliminary line animation on the footer's new position. From BaseGameLogicComponent
            // onward, and again from ReelsTouchAreaComponent, each InsertAfter names the previous
            // insert as its anchor. Reordering or deleting one of these calls changes the anchor
            // of the next one.
            Bootstrapper
                    .MoveBefore<FooterComponent, FooterSoundComponent>()
                    .InsertBefore<Slot214PreliminaryLineAnimationComponent, FooterComponent>()
                    .InsertBefore<Slot214ResponseReelsModifier, BaseGameLogicComponent>()
                    .InsertAfter<Slot214RespinWinComponent, BaseGameLogicComponent>()
                    .InsertAfter<Slot214CompetitiveFreeSpinsComponent, Slot214RespinWinComponent>()
                    .InsertAfter<Slot214SlotSwitcherComponent, Slot214CompetitiveFreeSpinsComponent>()
                    .InsertAfter<Slot214WalkingWildFreeSpinsComponent, Slot214SlotSwitcherComponent>()
                    .InsertAfter<Slot214SherlokWalkingWildComponent, Slot214WalkingWildFreeSpinsComponent>()
                    .InsertAfter<Slot214LeftProgressPanelComponent, Slot214SherlokWalkingWildComponent>()
                    .InsertAfter<Slot214RightProgressPanelComponent, Slot214LeftProgressPanelComponent>()
                    .InsertAfter<Slot214BonusIndicatorComponent, Slot214RightProgressPanelComponent>()
                    .InsertAfter<Slot214EventSender, ExperienceComponent>()
                    .InsertAfter<Slot214LockComponent, ReelsTouchAreaComponent>()
                    .InsertAfter<Slot214TooltipComponent, Slot214LockComponent>()
                    .InsertAfter<Slot214WildReelComponent, Slot214TooltipComponent>()
                    .InsertAfter<Slot214RandomWildComponent, Slot214WildReelComponent>()
                    .InsertAfter<Slot214FreeSpinsCounterComponent, Slot214RandomWildComponent>()
                    .InsertAfter<Slot214LeftInfoPanelComponent, Slot214FreeSpinsCounterComponent>()
                    .InsertAfter<Slot214RightInfoPanelComponent, Slot214LeftInfoPanelComponent>()
                    .InsertAfter<MultiEngineStickyIconsDrawOrderComponent, Slot214RightInfoPanelComponent>()
                    .InsertAfter<Slot214InactiveIconsComponent, MultiEngineStickyIconsDrawOrderComponent>()
                    .InsertAfter<WelcomeSoundComponent, Slot214InactiveIconsComponent>()
                    .InsertAfter<RandomSlotSoundsComponent, WelcomeSoundComponent>()
                    .InsertAfter<Slot214BackgroundSoundComponent, RandomSlotSoundsComponent>();


        }
    }
}
