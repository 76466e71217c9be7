/*
 * Builds the Slot203 component set on the multi-engine state-machine builder. A generic builder
 * holds all the logic so it can take another module type, and a closed subclass binds it to
 * Slot203BuilderModule. After the base setup, the removals run as a separate statement. The main
 * chain then places the landing, tooltip, progressive, free-spin selector and sound components in
 * a strict anchor sequence and moves the line animation components behind them.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot203.Progressive;
using TelmeRia.Slot.Slot.Slot203.ScatterGame;
using TelmeRia.Slot.Slot.Slot234.Progressive;
using TelmeRia.Slot.SlotCommon;
using Actions = TelmeRia.Slot.Actions;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// T must be a MultiEngineComponentsBuilderModule with a parameterless constructor. The builder
    /// has no fields and only overrides how components are added.
    /// </summary>
    public class Slot203Builder<T> : MultiEngineGameStateMachineIocBuilder<T> where T : MultiEngineComponentsBuilderModule, new()
    {
        public Slot203Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }

        protected override void AddComponentsInternal()
        {
            // Runs first so the removals below act on the components the base builder set up.
            base.AddComponentsInternal();

            // These removals run before the chain below, so the wild activator, line renderer and
            // common extra-win components are gone before any insert or move.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<LineRendererComponent>()
                .RemoveCommonExtraWinComponents();

            // From ScaleComponent onward, each InsertAfter or MoveAfter anchors on the type
            // handled by the line before it. This puts the tooltip, progressive, total-win,
            // selector, sound and four line-animation components in the written sequence.
            // InfoTooltipComponent is added first because it is the anchor for the jackpot
            // tooltip. The trailing AddComponent calls name no anchor.
            Bootstrapper
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .AddComponent<Shared.Slot.Components.InfoTooltip.InfoTooltipComponent>()
                .InsertAfter<Slot203JackpotTooltipComponent, Shared.Slot.Components.InfoTooltip.InfoTooltipComponent>()
                .InsertAfter<Slot203GiftsProgressiveComponent, Slot203JackpotTooltipComponent>()
                .InsertAfter<Slot203JackpotPanelProgressiveComponent, Slot203GiftsProgressiveComponent>()
                .InsertAfter<TotalWinAnimationComponent, Slot203JackpotPanelProgressiveComponent>()
                .InsertAfter<Slot203FreeSpinsSelectorComponent, TotalWinAnimationComponent>()
                .InsertAfter<AlternativeAutoSpinsSoundComponent, Slot203FreeSpinsSelectorComponent>()
                .InsertAfter<Slot.Slot.Slot141.Slot141WelcomeSoundComponent, AlternativeAutoSpinsSoundComponent>()
                .MoveAfter<Actions.Lines.Animations.RegularSpinAnimationComponent, Slot.Slot.Slot141.Slot141WelcomeSoundComponent>()
                .MoveAfter<Actions.Lines.Animations.BonusAnimationComponent, Actions.Lines.Animations.RegularSpinAnimationComponent>()
                .MoveAfter<Actions.Lines.Animations.ScatterAnimationComponent, Actions.Lines.Animations.BonusAnimationComponent>()
                .MoveAfter<Actions.Lines.Animations.FreeSpinAnimationComponent, Actions.Lines.Animations.ScatterAnimationComponent>()

                .InsertAfter<Slot203ChangeReelFormatComponent, Actions.Lines.Animations.FreeSpinAnimationComponent>()
                .AddComponent<Slot.Slot.Slot273.Progress.Component.Slot273ProgressBonusExtraWinComponent>()
                .AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<Shared.Slot.SlotCommon.GameStateMachine.State.StateMachineStateComponent>()

            ;
        }
    }

    /// <summary>
    /// Binds the generic builder to Slot203BuilderModule without changing its component list.
    /// </summary>
    public class Slot203Builder : Slot203Builder<Slot203BuilderModule>
    {
        public Slot203Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }
    }
}
