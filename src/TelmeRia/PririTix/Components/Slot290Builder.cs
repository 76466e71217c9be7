/*
 * Builds Slot290 on the multi-engine state-machine base. It drops the common extra-win components
 * and four other common components, then adds shared reel, paytable, anticipation, win-animation,
 * out-of-coins, landing and state-machine components. Finally it appends Slot290's own free-spin
 * counter, background, scatter-counter, feature-bet and indicator components.
 */
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot290.FreeSpins.Component;
using TelmeRia.Slot.Slot.Slot290.Scatter.Component;
using TelmeRia.Slot.Slot.Slot290.FeatureBet.Component;

namespace TelmeRia.PririTix.Components
{
    public class Slot290Builder : MultiEngineGameStateMachineIocBuilder<Slot290BuilderModule>
    {
        public Slot290Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            // Unlike the Slot285, Slot286 and Slot288 builders, this one adds no state-machine
            // big-, mega- or super-win popups after dropping these.
            Bootstrapper.RemoveCommonExtraWinComponents();
            // AnticipatorsActivatorComponent and ScaleComponent are removed here, while
            // AnticipationComponent and LandedIconComponent are added in the chain below.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                        .RemoveComponent<StartBonusComponent>()
                        .RemoveComponent<AnticipatorsActivatorComponent>()
                        .RemoveComponent<ScaleComponent>();
            // Only the reel engine add is given 0. This builder uses TotalWinAnimationComponent,
            // whereas Slot283 and Slot288 use TotalWinAnimationComponentNew.
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                        .AddComponent<MultiEngineStickyIconsDrawOrderComponent>()
                        .AddComponent<PaytablePopupComponent>()
                        .AddComponent<AnticipationComponent>()
                        .AddComponent<TotalWinAnimationComponent>()
                        .AddComponent<OutOfCoinsComponent>()
                        .AddComponent<LandedIconComponent>()
                        .AddComponent<CompositeLandingAnimatorComponent>()
                        .AddComponent<FreeDoubleXpStmComponent>()
                        .AddComponent<TransitionComponent>()
                        .AddComponent<StateMachineStateComponent>();

            // The Slot290 components follow the whole shared set, including TransitionComponent
            // and StateMachineStateComponent. Five of them deal with the indicator:
            // initialisation, press listening, auto-spin events and two button listeners.
            Bootstrapper.AddComponent<Slot290FreeSpinRecoveryCounterComponent>()
                        .AddComponent<Slot290FreeSpinCounterComponent>()
                        .AddComponent<Slot290HideCounterComponent>()
                        .AddComponent<Slot290CustomBackgroundComponent>()
                        .AddComponent<Slot290ClearScatterCountersComponent>()
                        .AddComponent<Slot290IndicatorInitComponent>()
                        .AddComponent<Slot290FeatureBetUpdatedComponent>()
                        .AddComponent<Slot290IndicatorPressListenerComponent>()
                        .AddComponent<Slot290IndicatorAutoSpinEventsComponent>()
                        .AddComponent<Slot290IndicatorButtonStopListenComponent>()
                        .AddComponent<Slot290IndicatorButtonListenComponent>();
        }
    }
}
