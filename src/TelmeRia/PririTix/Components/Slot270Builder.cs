/*
 * Builds the component set for a multi-engine slot game with watermarks, a book feature, swapped
 * icons and response validation on top of the base builder. After the base call it inserts
 * landed-icon after scale. One chain then removes the wild activator, free double XP and line
 * renderer components and appends the reel engine, watermark, sound, draw-order and validator
 * components. It ends by swapping the extra-win components for state-machine versions typed on
 * SpinResponse.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Shared.Slot.Watermarks;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot163;
using TelmeRia.Slot.Slot.Slot270;
using TelmeRia.Slot.Slot.Slot270.Book;
using TelmeRia.Slot.Slot.Slot270.Popups;
using TelmeRia.Slot.Slot.Slot270.ResponseValidator;
using TelmeRia.Slot.Slot.Slot270.StickyWatermarks;
using TelmeRia.Slot.Slot.Slot270.SwapIconsFeature;
using TelmeRia.Slot.Slot.Slot270.Watermark;

namespace TelmeRia.PririTix.Components
{
    public class Slot270Builder : MultiEngineGameStateMachineIocBuilder<Slot270BuilderModule>
    {
        public Slot270Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // This has to run first; the insert and removals below act on the list the base
            // registration leaves.
            base.AddComponentsInternal();

            Bootstrapper.InsertAfter<LandedIconComponent, ScaleComponent>();
            // Removals and additions share one chain, with the reel engine the only component
            // given an argument. Three watermark components are appended: sticky, game-specific
            // and shared. The upper-ordered draw-order component is used in place of the plain
            // multi-engine one found in other builders.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                        .RemoveComponent<FreeDoubleXpComponent>()
                        .RemoveComponent<LineRendererComponent>()
                        // При переходе в рефакторенный GameStateMachine необходимо добавить
                        .AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                        .AddComponent<Slot270TotalWinAnimationComponent>()
                        .AddComponent<CompositeLandingAnimatorComponent>()
                        .AddComponent<Slot270StickyWatermarkComponent>()
                        .AddComponent<TransitionComponent>()
                        .AddComponent<Slot270WatermarkComponent>()
                        .AddComponent<WatermarkComponent>()
                        .AddComponent<StateMachineStateComponent>()
                        .AddComponent<Slot270SwapIconsFeatureComponent>()
                        .AddComponent<Slot270TooltipPopupComponent>()
                        .AddComponent<Slot163RequestHelperComponent>()
                        .AddComponent<Slot270BookComponent>()
                        .AddComponent<RandomSlotSoundsComponent>()
                        .AddComponent<ConditionalWelcomeSoundComponent>()
                        .AddComponent<Slot270SoundComponent>()
                        .AddComponent<UpperOrderedMultiEngineIconsDrawOrderComponent>()
                        .AddComponent<Slot270MaxWatermarkComponent>()
                        .AddComponent<ResponseValidatorComponent>()
                ;

            // This runs after the chain, so the replacement sees every component added above.
            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<TelmeRia.Core.ReelNetAPI.SpinResponse>();
        }
    }
}
