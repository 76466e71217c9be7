/*
 * Sets up the slot 260 game on the dynamic game-state-machine builder. After the base registration
 * it removes the common wild activator and positions LandedIconComponent against ScaleComponent.
 * It adds anticipation, landing, total-win, sticky, tooltip, state-machine, background, sound and
 * start-popup components. Finally it swaps the extra-win components for state-machine versions
 * keyed to SpinResponse.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot260;
using TelmeRia.Slot.Slot.Slot260.TotalWin;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot260Builder : DynamicGameStateMachineIocBuilder<Slot260BuilderModule>
    {
        public Slot260Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            // Removal follows the base call so that it applies to what that call registered.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
            Bootstrapper.InsertAfter<LandedIconComponent, ScaleComponent>();
            Bootstrapper
                .AddComponent<AnticipationComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Slot260TotalWinAnimationComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<Slot260StickyComponent>()
                .AddComponent<Slot260InfoTooltipComponent>()
                .AddComponent<Slot260ChangeBetTooltipComponent>()
                .AddComponent<TransitionComponent>()
                .AddComponent<StateMachineStateComponent>()
                .AddComponent<CustomBackgroundComponent>()
                .AddComponent<AlternativeAutoSpinsSoundComponent>()
                .AddComponent<StartSlotPopupComponent>();
            // This swap is the last step, so it runs after every component above is registered,
            // including StateMachineStateComponent and TransitionComponent.
            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<SpinResponse>();
        }
    }
}
