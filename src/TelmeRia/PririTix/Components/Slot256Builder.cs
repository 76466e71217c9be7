/*
 * Sets up the slot 256 game on the dynamic game-state-machine builder with Slot256BuilderModule.
 * After the base registration it removes the common wild activator, StartBonusComponent and
 * PopupEventSenderComponent. It replaces the big-win, mega-win, rate-us and free-double-XP
 * components with state-machine counterparts. It then adds the game's cash-icon, background,
 * landing, feature-bet, jackpot, sound, anticipation, state, transition, wild, paytable and
 * out-of-coins components.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.BigWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.MegaWin;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot256;
using TelmeRia.Slot.Slot.Slot256.CashIcon;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot256Builder : DynamicGameStateMachineIocBuilder<Slot256BuilderModule>
    {
        public Slot256Builder(SlotBootstrapper componentCollection) : base(componentCollection)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Base registration runs first, so the removals and replacements below see the
            // components it registers.
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<StartBonusComponent>()
                .RemoveComponent<PopupEventSenderComponent>();

            // StateMachineShowExtraWinPopupComponent is one generic type used twice, once per
            // popup: the BigWinPopup form takes the place of BigWinComponent and the MegaWinPopup
            // form that of MegaWinComponent.
            Bootstrapper.ReplaceComponent<BigWinComponent,
                    StateMachineShowExtraWinPopupComponent<BigWinPopup>>()
                .ReplaceComponent<MegaWinComponent,
                    StateMachineShowExtraWinPopupComponent<MegaWinPopup>>();
            // The rate-us and free-double-XP components are likewise swapped for
            // StateMachine-prefixed types, so all four replacements in this method move to
            // state-machine types.
            Bootstrapper.ReplaceComponent<RateUsComponent, StateMachineRateUsComponent>();
            Bootstrapper.ReplaceComponent<FreeDoubleXpComponent, StateMachineFreeDoubleXpComponent>();

            // The additions come after the replacements, and StateMachineStateComponent and
            // TransitionComponent are registered in this chain.
            Bootstrapper.AddComponent<Slot256CashIconComponent>()
                .AddComponent<CustomBackgroundComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Slot256FeatureBetComponent>()
                .AddComponent<Slot221JackpotTooltipComponent>()
                .AddComponent<TotalWinAnimationComponentNew>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<Slot256JackpotDataProviderComponent>()
                .AddComponent<Slot256JackpotComponent>()
                .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                .AddComponent<AnticipationComponent>()
                .AddComponent<StateMachineStateComponent>()
                .AddComponent<TransitionComponent>()
                .AddComponent<Slot256SubstituteWildComponent>()
                .AddComponent<PaytablePopupComponent>()
                .AddComponent<OutOfCoinsComponent>();
        }
    }
}
