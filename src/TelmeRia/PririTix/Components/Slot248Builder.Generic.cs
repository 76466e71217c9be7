/*
 * Configures the slot 248 game's component set on a SlotBootstrapper by extending the multi-engine
 * builder. It keeps the base registrations and drops the common wild activator, BigWinComponent
 * and MegaWinComponent. It then adds the game's own reel engine, landing, train, jackpot,
 * free-spin and sound components. Last, it positions ExtraWinComponent and
 * ExtraWinAfterBonusComponent against ScaleComponent. Each step is a fluent chain on the same
 * Bootstrapper, and the three chains run in this order.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot248;
using TelmeRia.Slot.Slot.Slot248.Train;
using TelmeRia.Slot.Slot.Slot270.ResponseValidator;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// TModule must be a MultiEngineComponentsBuilderModule with a parameterless constructor, and
    /// the setup below is the same for every TModule.
    /// </summary>
    public class Slot248Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule>
        where TModule : MultiEngineComponentsBuilderModule, new()
    {
        public Slot248Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Base registration goes first, so the removals below act on whatever it has already
            // registered.
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<BigWinComponent>()
                .RemoveComponent<MegaWinComponent>();
                
            Bootstrapper
                .AddComponent<StartSlotPopupComponent>()
                .AddComponent<Slot248IconCorrector>()
                .AddComponent<ResponseValidatorComponent>()
                .AddComponent<TrainPrizesProviderComponent>()
                .AddComponent<SpinStopFooterDecoratorComponent>()
                .AddComponent<Slot218MultiEngineDefaultReelEngineComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Slot218RespinWinLinesPlayer>()
                .AddComponent<Slot248Switcher>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<MultiEngineIconsDrawOrderComponent>()
                .AddComponent<Slot248TrainControllerComponent>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<Slot203JackpotTooltipComponent>()
                .AddComponent<Slot248JackpotsComponent>()
                .AddComponent<Slot248FreeSpinsComponent>()
                .AddComponent<Slot248TrainSoundComponent>();

            // Runs last, so every component added in the chain above is already registered when
            // the two extra-win components are positioned with ScaleComponent as the second type
            // argument.
            Bootstrapper
                .InsertAfter<ExtraWinComponent, ScaleComponent>()
                .InsertAfter<ExtraWinAfterBonusComponent, ScaleComponent>();
        }
    }
}
