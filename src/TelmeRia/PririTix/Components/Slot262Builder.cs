/*
 * Builds the component set for a multi-engine slot game on top of what the base builder registers.
 * AddComponentsInternal lets the base fill the list first and then removes the wild activator. It
 * appends the game's reel engine, landing, respin, sticky, cash, jackpot, sound and draw-order
 * components in one fluent chain. It then swaps the extra-win components for state-machine
 * versions typed on SpinResponse. The last two steps depend on that swap: the free double XP
 * component is dropped afterwards, and the jackpot component is placed relative to the
 * state-machine mega-win component.
 */
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot252.Footer;
using TelmeRia.Slot.Slot.Slot262.Cash;
using TelmeRia.Slot.Slot.Slot262.FeatureBet;
using TelmeRia.Slot.Slot.Slot262.FreeSpinCounter;
using TelmeRia.Slot.Slot.Slot262.Jackpot;
using TelmeRia.Slot.Slot.Slot262.ReelMultiplier;
using TelmeRia.Slot.Slot.Slot262.Scatter;
using TelmeRia.Slot.Slot.Slot262.StickyIcons;

namespace TelmeRia.PririTix.Components
{
    public class Slot262Builder : MultiEngineGameStateMachineIocBuilder<Slot262BuilderModule>
    {
        public Slot262Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // This has to run first, because every removal and insertion below acts on the
            // component list the base registration leaves behind.
            base.AddComponentsInternal();
            // !Важно! При переходе в рефакторенный GameStateMachine необходимо добавить
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
            // Each AddComponent returns the bootstrapper, so the chain registers components in the
            // order written; the reel engine is the only one given an argument.
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<StateMachineStateComponent>()
                .AddComponent<TransitionComponent>()
                .AddComponent<Slot137RespinCounterPanelComponent>()
                .AddComponent<Slot262StickyIconComponent>()
                .AddComponent<Slot262FeatureBetComponent>()
                .AddComponent<Slot262ReelMultiplierComponent>()
                .AddComponent<Slot262ScatterGameSelectorComponent>()
                .AddComponent<Slot262IconsCashComponent>()
                .AddComponent<Slot155JackpotTooltipComponent>()
                .AddComponent<Slot252TotalWinAnimationComponent>()
                .AddComponent<Slot262FreeSpinCounterComponent>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<MultiEngineIconsDrawOrderComponent>()
                .AddComponent<ConditionalWelcomeSoundComponent>()
                .AddComponent<ConditionalRandomSlotSoundComponent>();

            // This runs after the chain, so the replacement works on a list that already holds
            // everything added above.
            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<TelmeRia.Core.ReelNetAPI.SpinResponse>();

            Bootstrapper.RemoveComponent<FreeDoubleXpComponent>();

            // The anchor here is the SpinResponse-typed mega-win state-machine component, so this
            // line must stay after the replacement call; the jackpot component goes directly
            // before that anchor.
            Bootstrapper.InsertBefore<Slot262JackpotComponent, MegaWinStmComponent<TelmeRia.Core.ReelNetAPI.SpinResponse>>();
        }
    }
}
