/*
 * Sets up the component list for this slot on top of the dynamic game state machine builder. The
 * base list is built first. A single fluent chain then removes the common wild activator and
 * reorders the footer. It places the landing, jackpot and start popup components next to existing
 * anchors, adds the rest, and lastly moves animations after the sticky icon component.
 */
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot175;
using TelmeRia.Slot.Slot.Slot175.Jackpot;
using TelmeRia.Slot.SlotCommon;
using Autofac;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using ContentSystem.API.ContentEditor.CsInspector.Attributes;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using XLog;

namespace TelmeRia.PririTix.Components
{
    public class Slot175Builder: DynamicGameStateMachineIocBuilder<Slot175BuilderModule>
    {
        public Slot175Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // The chain below edits the list this call produces, so it has to run first.
            base.AddComponentsInternal();
            // CompositeLandingAnimatorComponent is anchored on LandedIconComponent, which the step
            // just before it adds, so those two steps must keep this order. The same holds for
            // MoveAnimationsAfter, whose anchor is added one step earlier.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<Slot175JackpotComponent, CompositeLandingAnimatorComponent>()
                .InsertAfter<StartSlotPopupComponent, PopupEventSenderComponent>()
                .AddComponent<BaseActionPlanBuilderComponent>()
                .AddComponent<StickyIconsDrawOrderComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<AdditionalFreeSpinsBgComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<Slot175NudgingComponent>()
                .AddComponent<Slot175StickyIconComponent>()
                .MoveAnimationsAfter<Slot175StickyIconComponent>()
                ;
        }
    }
}
