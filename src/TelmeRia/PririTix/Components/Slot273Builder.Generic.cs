/*
 * Assembles the component list for a multi-engine slot whose module type the subclass supplies.
 * AddComponentsInternal first lets the base populate the bootstrapper. It then removes two shared
 * components and appends this slot's reel, landing, jackpot, feature, progress and sound
 * components. Next it positions a good-fortune component relative to the free-spin animation, and
 * last it switches extra-win handling to the SpinResponse state-machine form. Slot281Builder
 * inherits this list through base and edits it afterwards, so changes here reach it too.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Paytable;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot273;
using TelmeRia.Slot.Slot.Slot273.FeatureBet;
using TelmeRia.Slot.Slot.Slot273.Footer;
using TelmeRia.Slot.Slot.Slot273.FreeSpins;
using TelmeRia.Slot.Slot.Slot273.Icons;
using TelmeRia.Slot.Slot.Slot273.Jackpot;
using TelmeRia.Slot.Slot.Slot273.Progress.Component;
using TelmeRia.Slot.Slot.Slot273.ScatterGame;
using TelmeRia.Slot.Slot.Slot273.SlotSwitcher;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot237.Progress.Component;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Components;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// TModule must derive from MultiEngineComponentsBuilderModule and have a public parameterless
    /// constructor. The class only fixes that type argument and overrides AddComponentsInternal.
    /// </summary>
    public class Slot273Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule> where TModule : MultiEngineComponentsBuilderModule, new()
    {
        public Slot273Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Runs before every edit below, so the removals, the insertion and the replacement all
            // act on the list the base chain has already built.
            base.AddComponentsInternal();

            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<LineRendererComponent>();

            // This is the only call here with an explicit argument. Several progress components
            // come from the Slot237 namespace and sit in the same list as the Slot273 ones.
            Bootstrapper
                .AddComponent<MultiEngineDefaultReelEngineComponent>(0u)
                .AddComponent<MultiEngineIconsDrawOrderComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Slot273FeatureBetComponent>()
                .AddComponent<Slot203JackpotTooltipComponent>()
                .AddComponent<Slot273ScatterGameSelectorComponent>()
                .AddComponent<CustomBackgroundComponent>()
                .AddComponent<Slot273FreeSpinsAccumulatorComponent>()
                .AddComponent<Slot273IconsSwitcherComponent>()
                .AddComponent<Slot273FakeReelsComponent>()
                .AddComponent<Slot273SwitcherComponent>()
                .AddComponent<Slot273JackpotComponent>()
                .AddComponent<ConditionalWelcomeSoundComponent>()
                .AddComponent<Slot273ProgressBonusExtraWinComponent>()
                .AddComponent<Slot273ProgressBonusEndedComponent>()
                .AddComponent<Slot237ProgressBonusCanceledComponent>()
                .AddComponent<Slot237ProgressBonusCompletedComponent>()
                .AddComponent<Slot237ProgressRunnerComponent>()
                .AddComponent<AlternativeAutoSpinsSoundComponent>()
                .AddComponent<Slot273TotalWinAnimationComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<PaytableListenerComponent>()
                .AddComponent<StateMachineStateComponent>();

            // Comes after the bulk chain, so FreeSpinAnimationComponent, the anchor for this call,
            // is looked up in the list as it stands at this point.
            Bootstrapper.InsertBefore<Slot273GoodFortuneComponent, FreeSpinAnimationComponent>();

            // Kept last so the extra-win swap sees the full list, including everything appended
            // above.
            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<SpinResponse>();
        }
    }
}
