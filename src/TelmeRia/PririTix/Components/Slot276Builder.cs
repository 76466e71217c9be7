/*
 * Configures a multi-engine state-machine slot. After the base populates the bootstrapper, two
 * landing-related components are inserted relative to ScaleComponent and four shared components
 * are removed. This slot's anticipator, progressive, character, popup and sound components are
 * then appended. Last, extra-win handling is replaced with the SpinResponse state-machine variant.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Slot.Slot.Slot276.Characters;
using TelmeRia.Slot.Slot.Slot276.Modules;
using TelmeRia.Slot.Slot.Slot276.Progressive;
using TelmeRia.Slot.Slot.Slot276.Sounds;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Slot.Slot.Slot276;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot276Builder : MultiEngineGameStateMachineIocBuilder<Slot276BuilderModule>
    {
        public Slot276Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // The second InsertAfter anchors on LandedIconComponent, which the first call has just
            // placed after ScaleComponent, so the second call depends on the first and the two
            // must keep this order.
            Bootstrapper
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>();

            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<FreeDoubleXpComponent>()
                .RemoveComponent<PopupEventSenderComponent>()
                .RemoveComponent<LineRendererComponent>();

            // Anticipation gets two components, a decorator and
            // MultiEngineAnticipatorActivatorComponent, while the common wild activator is removed
            // above. Progressive state is split between a by-bet component and an init component.
            Bootstrapper
                .AddComponent<MultiEngineDefaultReelEngineComponent>(0u)
                .AddComponent<AnticipatorActivatorDecoratorComponent>()
                .AddComponent<Slot276AutoSpinsSoundComponent>()
                .AddComponent<Slot276FreeSpinsEndEventSenderComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<MultiEngineAnticipatorActivatorComponent>()
                .AddComponent<Slot276ProgressiveByBetComponent>()
                .AddComponent<Slot276ProgressiveInitComponent>()
                .AddComponent<Slot221JackpotTooltipComponent>()
                .AddComponent<Slot276CharacterSynchronizationComponent>()
                .AddComponent<StateMachineStateComponent>()
                .AddComponent<ShowStartSlotPopupComponent>()
                .AddComponent<MultiEngineIconsDrawOrderComponent>()
                .AddComponent<CustomBackgroundComponent>()
                .AddComponent<PaytablePopupComponent>()
                .AddComponent<TransitionComponent>();

            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<SpinResponse>();
        }
    }
}
