/*
 * Configures a multi-engine state-machine slot whose components cover cash icons, icon frames,
 * sticky icons, nudging, a lock-it-link feature and respin counter panels for more than one game
 * mode. The base call populates the bootstrapper, five shared components are removed, and this
 * slot's components are appended in one chain. FreeDoubleXpComponent is replaced by its
 * state-machine counterpart last. ReplaceExtraWinComponentsWithStateMachine is not called;
 * ExtraWinMessagingListenerComponent is appended instead.
 */
using Autofac;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot190;
using TelmeRia.Slot.Slot.Slot280.CashIcons;
using TelmeRia.Slot.Slot.Slot280.Frame.Components;
using TelmeRia.Slot.Slot.Slot280.Jackpot;
using TelmeRia.Slot.Slot.Slot280.Landing;
using TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Frame;
using TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Sticky;
using TelmeRia.Slot.Slot.Slot280.Slots.AllMine.LockItLink;
using TelmeRia.Slot.Slot.Slot280.Slots.AllMine.Nudging;
using TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins.Panels;
using TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.ReSpins.Panels;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot280Builder : MultiEngineGameStateMachineIocBuilder<Slot280BuilderModule>
    {
        public Slot280Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // Removes anticipators, popup events and icon-model decoration along with the common
            // extra wins and the wild activator. The default reel engine that sibling builders add
            // with an explicit argument is not added here.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveCommonExtraWinComponents()
                .RemoveComponent<AnticipatorsActivatorComponent>()
                .RemoveComponent<PopupEventSenderComponent>()
                .RemoveComponent<IconModelDecoratorComponent>();

            // Frames use a show component, a clear component and a renderer, and sticky icons have
            // their own renderer. Three respin counter panels are appended; the Slot190 one comes
            // with a Slot190 animation-state decorator. Sound uses the conditional welcome and
            // conditional random variants.
            Bootstrapper.AddComponent<StateMachineStateComponent>()
                        .AddComponent<TransitionComponent>()
                        .AddComponent<OutOfCoinsComponent>()
                        .AddComponent<PaytablePopupComponent>()
                        .AddComponent<ExtraWinMessagingListenerComponent>()
                        .AddComponent<MultiEngineIconsDrawOrderComponent>()
                        .AddComponent<Slot280ShowFramesComponent>()
                        .AddComponent<Slot280ClearFramesComponent>()
                        .AddComponent<Slot280LandedIconComponent>()
                        .AddComponent<CompositeLandingAnimatorComponent>()
                        .AddComponent<Slot280OrdinaryNudgingComponent>()
                        .AddComponent<TotalWinAnimationComponent>()
                        .AddComponent<Slot280WHRespinCounterPanelComponent>()
                        .AddComponent<Slot280PFTDRespinCounterPanelComponent>()
                        .AddComponent<Slot280CashIconsComponent>()
                        .AddComponent<Slot280IconFrameRendererComponent>()
                        .AddComponent<Slot280StickyIconRendererComponent>()
                        .AddComponent<Slot190RespinCounterPanelComponent>()
                        .AddComponent<Slot190AnimationStateControllerDecoratorComponent>()
                        .AddComponent<Slot280LockItLinkComponent>()
                        .AddComponent<Slot280JackpotDataProviderComponent>()
                        .AddComponent<ConditionalWelcomeSoundComponent>()
                        .AddComponent<ConditionalRandomSlotSoundComponent>()
                        ;

            // Done after the AddComponent chain, whereas Slot282Builder swaps the same component
            // before its chain.
            Bootstrapper.ReplaceComponent<FreeDoubleXpComponent, FreeDoubleXpStmComponent>();
        }
    }
}
