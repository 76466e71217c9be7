/*
 * Builds the component set for a multi-engine slot run by a game state machine. It is generic over
 * the builder module, so whoever instantiates it chooses the module type. AddComponentsInternal
 * first lets the base class register its components. It then removes several common components,
 * inserts LandedIconComponent relative to ScaleComponent, and appends reel, feature-bet, jackpot,
 * tooltip, sound, bonus and out-of-coins components, several of them borrowed from other slots.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot270.ResponseValidator;
using TelmeRia.Slot.Slot.Slot273.FreeSpins;
using TelmeRia.Slot.Slot.Slot283;
using TelmeRia.Slot.Slot.Slot283.FeatureBet;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Slot.Slot.Slot283.FakeReels;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Slot.Slot277.Bonus;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// TModule must have a public parameterless constructor, matching the constraint the base
    /// builder is declared with.
    /// </summary>
    public class Slot283Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule> where TModule : MultiEngineComponentsBuilderModule, new()
    {
        public Slot283Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Base registration runs first because the removals and the InsertAfter below refer to
            // components it is expected to have registered, such as ScaleComponent.
            base.AddComponentsInternal();

            // The common extra-win components are dropped here, and Slot277BonusExtraWinComponent
            // is appended near the end of the chain below in their place.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>().RemoveComponent<PopupEventSenderComponent>().RemoveComponent<StartBonusComponent>().RemoveCommonExtraWinComponents();
            Bootstrapper.InsertAfter<LandedIconComponent, ScaleComponent>();

            Bootstrapper.AddComponent<Slot283FakeReelsComponent>();

            // Only the reel engine add is given an argument, 0. Each call in the chain returns an
            // object that accepts the next AddComponent, so the list reads as one ordered
            // sequence. Slot273 free-spin accumulator, Slot270 response validation and Slot277
            // bonus extra-win components are reused alongside Slot283's own.
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                        .AddComponent<MultiEngineIconsDrawOrderComponent>()
                        .AddComponent<PaytablePopupComponent>()
                        .AddComponent<TransitionComponent>()
                        .AddComponent<CompositeLandingAnimatorComponent>()
                        .AddComponent<Slot283ScatterGameSelectorComponent>()
                        .AddComponent<Slot283FeatureBetComponent>()
                        .AddComponent<Slot283SwitcherComponent>()
                        .AddComponent<CustomBackgroundComponent>()
                        .AddComponent<StateMachineStateComponent>()
                        .AddComponent<Slot273FreeSpinsAccumulatorComponent>()
                        .AddComponent<TotalWinAnimationComponentNew>()
                        .AddComponent<Slot283JackpotComponent>()
                        .AddComponent<ResponseValidatorComponent>()
                        .AddComponent<AnticipatorActivatorDecoratorComponent>()
                        .AddComponent<Slot283InfoTooltipComponent>()

                        .AddComponent<Slot277BonusExtraWinComponent>()
                        .AddComponent<RandomSlotSoundsComponent>()
                        .AddComponent<Slot283SoundComponent>()
                        .AddComponent<OutOfCoinsComponent>()
                        .AddComponent<Bonus283ManuallyResourcesLoaderComponent>();
        }
    }
}
