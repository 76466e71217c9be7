/*
 * Extension methods on SlotBootstrapper that bundle common registration edits: adding the whole
 * set of environment decorators, moving the win/level/experience group or the animation group
 * behind a chosen component, and removing Big Win and Mega Win or swapping them for state-machine
 * versions. Each method returns the same bootstrapper so the calls can be chained. The move and
 * replace helpers refer to components by type, so those components must already be registered when
 * the helpers are called.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine;
using TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine.AfterBonus;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.PririTix.Components;

namespace TelmeRia.Shared.PririTix.Components
{
    public static class SlotBootstrapperExtensions
    {
        /// <summary>
        /// The decorators are registered in the order listed, and that order carries over to any
        /// later edits made by position.
        /// </summary>
        public static SlotBootstrapper AddEnvironmentComponents(this SlotBootstrapper bootstrapper)
        {
            bootstrapper
                .AddComponent<ReelEngineDecoratorComponent>()
                .AddComponent<RhombusReelEngineDecoratorComponent>()                
                .AddComponent<GameStateMachineDecoratorComponent>()
                .AddComponent<SpinStopFooterDecoratorComponent>()
                .AddComponent<SlotSceneProviderDecoratorComponent>()
                .AddComponent<BetManagerProviderDecoratorComponent>()
                .AddComponent<IconModelDecoratorComponent>()
                .AddComponent<IconEnumeratorDecoratorComponent>()
                .AddComponent<SpinRequestDecoratorComponent>()
                .AddComponent<MultiReelEngineDecoratorComponent>()
                .AddComponent<ReelSoundModelDecoratorComponent>()
                .AddComponent<FreeSpinReelSoundModelDecoratorComponent>()
                .AddComponent<SlotStateProviderDecoratorComponent>()
                .AddComponent<GameConfigDecoratorComponent>()
                .AddComponent<LineModelDecoratorComponent>()
                .AddComponent<MultiEngineLinesRendererDecoratorComponent>()
                .AddComponent<MultiEngineIconRenderObjectDecoratorComponent>()
                .AddComponent<MultiEngineIconModelDecoratorComponent>()
                .AddComponent<MultiEngineReelsConfigsDecoratorComponent>()
                .AddComponent<LineRendererDecoratorComponent>()
                .AddComponent<MultiGameConfigDecoratorComponent>()
                .AddComponent<MultiEngineIconEnumeratorsDecoratorComponent>()
                .AddComponent<MultiEngineReelMappingDecoratorComponent>()
                .AddComponent<MultiEngineResponseHolderDecoratorComponent>()
                .AddComponent<MultiEngineSlotParamsDecoratorComponent>()
                .AddComponent<StartGameResponseProviderDecoratorComponent>()
                .AddComponent<SpinFacadeDecoratorComponent>()
                .AddComponent<CheatAreaDecoratorComponent>();

            return bootstrapper;
        }
        
        /// <summary>
        /// Each move puts the next component behind the one moved before it, which gives TAfter,
        /// MegaWin, BigWin, RateUs, LevelUp, FreeDoubleXp; Mega Win is placed ahead of Big Win. All
        /// six types must already be registered.
        /// </summary>
        public static SlotBootstrapper MoveWinLevelExpComponentsAfter<TAfter>(this SlotBootstrapper bootstrapper)
            where TAfter : ISlotComponent
        {
            bootstrapper
                .MoveAfter<MegaWinComponent, TAfter>()
                .MoveAfter<BigWinComponent, MegaWinComponent>()
                .MoveAfter<RateUsComponent, BigWinComponent>()
                .MoveAfter<LevelUpComponent, RateUsComponent>()
                .MoveAfter<FreeDoubleXpComponent, LevelUpComponent>();

            return bootstrapper;
        }

        /// <summary>
        /// The chain gives TAfter, RegularSpin, Bonus, Scatter, FreeSpin animations, in that order;
        /// DynamicGameStateMachineIocBuilder registers these four animation components.
        /// </summary>
        public static SlotBootstrapper MoveAnimationsAfter<TAfter>(this SlotBootstrapper bootstrapper)
            where TAfter : ISlotComponent
        {
            bootstrapper
                .MoveAfter<RegularSpinAnimationComponent, TAfter>()
                .MoveAfter<BonusAnimationComponent, RegularSpinAnimationComponent>()
                .MoveAfter<ScatterAnimationComponent, BonusAnimationComponent>()
                .MoveAfter<FreeSpinAnimationComponent, ScatterAnimationComponent>();

            return bootstrapper;
        }

        /// <summary>
        /// The state-machine versions are generic on TResponse, which must derive from
        /// SpinResponse, and Big Win is swapped before Mega Win.
        /// </summary>
        public static SlotBootstrapper ReplaceExtraWinComponentsWithStateMachine<TResponse>(
            this SlotBootstrapper bootstrapper)
            where TResponse : Core.ReelNetAPI.SpinResponse
        {
            bootstrapper.ReplaceComponent<BigWinComponent, BigWinStmComponent<TResponse>>()
                .ReplaceComponent<MegaWinComponent, MegaWinStmComponent<TResponse>>();

            return bootstrapper;
        }

        /// <summary>
        /// Removes both registrations by exact type, so the state-machine replacements, which are
        /// other types, are not matched by these lookups.
        /// </summary>
        public static SlotBootstrapper RemoveCommonExtraWinComponents(this SlotBootstrapper bootstrapper)
        {
            bootstrapper.RemoveComponent<BigWinComponent>()
                .RemoveComponent<MegaWinComponent>();

            return bootstrapper;
        }

        /// <summary>
        /// Same swap as ReplaceExtraWinComponentsWithStateMachine, but with the after-bonus
        /// state-machine components.
        /// </summary>
        public static SlotBootstrapper ReplaceExtraWinComponentsWithAfterBonusStateMachine<TResponse>(
            this SlotBootstrapper bootstrapper)
            where TResponse : Core.ReelNetAPI.SpinResponse
        {
            bootstrapper.ReplaceComponent<BigWinComponent, BigWinAfterBonusStmComponent<TResponse>>()
                .ReplaceComponent<MegaWinComponent, MegaWinAfterBonusStmComponent<TResponse>>();

            return bootstrapper;
        }
    }
}
