/*
 * Sets up the slot 261 game on the dynamic game-state-machine builder with Slot261BuilderModule.
 * After the base registration it removes four components. It adds a first group of popup, landing,
 * total-win, sound, background, jackpot tooltip, progress and draw-order components. It swaps the
 * extra-win components for state-machine versions keyed to SpinResponse. It then adds a second
 * group of state, transition, anticipation, walking-icon, free-double-XP, overlap-clearing and
 * extra-win listener components.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot261;
using TelmeRia.Slot.Slot.Slot261.Progress;
using TelmeRia.Slot.Slot.Slot261.SpinProgress;
using TelmeRia.Slot.Slot.Slot261.WalkingIcons;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot261Builder : DynamicGameStateMachineIocBuilder<Slot261BuilderModule>
    {
        public Slot261Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            // FreeDoubleXpComponent and AnticipatorsActivatorComponent are removed here, while the
            // second add group later registers FreeDoubleXpStmComponent and AnticipationComponent.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<AnticipatorsActivatorComponent>()
                .RemoveComponent<StartBonusComponent>()
                .RemoveComponent<FreeDoubleXpComponent>();
            Bootstrapper.AddComponent<StartSlotPopupComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<TotalWinAnimationComponentNew>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<CustomBackgroundComponent>()
                .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                .AddComponent<Slot221JackpotTooltipComponent>()
                .AddComponent<Slot261SpinProgressComponent>()
                .AddComponent<Slot261FreeSpinsProgressComponent>()
                .AddComponent<Slot261ProgressComponent>()
                .AddComponent<StickyIconsDrawOrderComponent>();
            // The swap sits between the two add groups: the first group is registered before it,
            // and the second, including ExtraWinMessagingListenerComponent, after it.
            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<SpinResponse>();
            Bootstrapper.AddComponent<StateMachineStateComponent>()
                .AddComponent<TransitionComponent>()
                .AddComponent<AnticipationComponent>()
                .AddComponent<Slot261WalkingIconsComponent>()
                .AddComponent<FreeDoubleXpStmComponent>()
                .AddComponent<Slot261ClearOverlappingIconsComponent>()
                .AddComponent<ExtraWinMessagingListenerComponent>();
        }
    }
}
