/*
 * Builds the component set for a wheel-based slot game on the dynamic game-state-machine builder.
 * After the base call it strips the wild activator, the free double XP component and both
 * free-spin popup components. It then inserts scale, landed-icon and landing-animator components
 * in a linked chain and appends its own wheel, jackpot, background and sound components. It ends
 * by swapping the extra-win components for state-machine versions typed on SpinResponse.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot263.Jackpot;
using TelmeRia.Slot.Slot.Slot263.Wheel;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot263Builder : DynamicGameStateMachineIocBuilder<Slot263BuilderModule>
    {
        public Slot263Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        { }

        protected override void AddComponentsInternal()
        {
            // The removals below act on whatever this base registration produced, so it must come
            // first.
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<FreeDoubleXpComponent>()
                // The wheel component shows the free spins' start and end popups itself.
                .RemoveComponent<Shared.Slot.FreeSpinsLogic.Start.Popups.Components.FreeSpinStartPopupComponent>()
                .RemoveComponent<Shared.Slot.FreeSpinsLogic.End.Popups.Components.FreeSpinsEndPopupComponent>();
            
            // Order matters here: the landed-icon component goes after scale, and the next line
            // anchors on landed-icon, so swapping the two lines would leave the landing animator
            // without its anchor.
            Bootstrapper.InsertAfter<LandedIconComponent, ScaleComponent>();
            Bootstrapper.InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>();
            // The state-machine free double XP component is appended here, after the plain one was
            // removed above.
            Bootstrapper.AddComponent<Slot263WheelAnticipationComponent>()
                .AddComponent<ConditionalWelcomeSoundComponent>()
                .AddComponent<CustomBackgroundComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<FreeDoubleXpStmComponent>()
                .AddComponent<Slot263JackpotComponent>()
                .AddComponent<Slot263WheelComponent>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<TransitionComponent>();
            
            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<TelmeRia.Core.ReelNetAPI.SpinResponse>();
        }
    }
}
