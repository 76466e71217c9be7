/*
 * Builds the component set for a multi-engine slot game with an animated reel engine, mega
 * symbols, battles and a leaderboard on top of the base builder. After the base call it removes
 * the wild activator, anticipators activator and popup event sender. It then appends the reel
 * engine, landing, anticipation, popup, sound, jackpot tooltip and leaderboard components in one
 * chain. Next it swaps the extra-win components for state-machine versions typed on SpinResponse.
 * Only then does it remove free double XP.
 */
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot238;
using TelmeRia.Slot.Slot.Slot272;
using TelmeRia.Slot.Slot.Slot272.AnimEngine;
using TelmeRia.Slot.Slot.Slot272.Battle;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol;

namespace TelmeRia.PririTix.Components
{
    public class Slot272Builder : MultiEngineGameStateMachineIocBuilder<Slot272BuilderModule>
    {
        public Slot272Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        { }
        protected override void AddComponentsInternal()
        {
            // This runs first so that the three removals below find the components the base
            // registered.
            base.AddComponentsInternal();
            // The anticipators activator and popup event sender are removed here, while an
            // anticipation component and a start-slot popup component are appended in the chain
            // that follows.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                        .RemoveComponent<AnticipatorsActivatorComponent>()
                .RemoveComponent<PopupEventSenderComponent>()
                ;
            // При переходе в рефакторенный GameStateMachine необходимо добавить
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<StateMachineStateComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Slot272AnimReelEngineComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<Slot272MegaSymbolComponent>()
                .AddComponent<Slot272BattleComponent>()
                .AddComponent<TransitionComponent>()
                .AddComponent<AnticipationComponent>()
                .AddComponent<Slot272SoundComponent>()
                .AddComponent<StartSlotPopupComponent>()
                .AddComponent<ConditionalWelcomeSoundComponent>()
                .AddComponent<ConditionalRandomSlotSoundComponent>()
                .AddComponent<Slot155JackpotTooltipComponent>()
                .AddComponent<Slot272LeaderBoardComponent>()
                ;

            // This runs after the chain, so the replacement sees every component appended above.
            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<TelmeRia.Core.ReelNetAPI.SpinResponse>();
            
            // Unlike the other builders, free double XP is removed after the replacement call, so
            // it is taken from the list as the replacement left it.
            Bootstrapper.RemoveComponent<FreeDoubleXpComponent>();
        }
    }
}
