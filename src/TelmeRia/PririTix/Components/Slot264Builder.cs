/*
 * Builds the component set for a multi-engine slot game with sticky icons and respins on top of
 * the base builder. After the base call it removes the wild activator and free double XP
 * components. One chain then appends the reel engine, sticky icons, respin panel and respin
 * sounds, cash icons, jackpot, landing, popup and total-win components, several of them from other
 * games' namespaces. Last, it swaps the extra-win components for state-machine versions typed on
 * SpinResponse.
 */
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot238;
using TelmeRia.Slot.Slot.Slot264;
using TelmeRia.Slot.Slot.Slot264.AnimationComponents;
using TelmeRia.Slot.Slot.Slot264.StickyIcons;

namespace TelmeRia.PririTix.Components
{
    public class Slot264Builder : MultiEngineGameStateMachineIocBuilder<Slot264BuilderModule>
    {
        public Slot264Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        { }

        protected override void AddComponentsInternal()
        {
            // This runs first so that the removals below find the components the base registration
            // added.
            base.AddComponentsInternal();
            // Unlike the other builders, the reel engine here is appended with an argument and
            // sits at the head of the chain, while landed-icon and landing animator are plain
            // appends and not inserts.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                        .RemoveComponent<FreeDoubleXpComponent>();
            // При переходе в рефакторенный GameStateMachine необходимо добавить
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                        .AddComponent<Slot264StickyIconComponent>()
                        .AddComponent<Slot137RespinCounterPanelComponent>()
                        .AddComponent<StateMachineStateComponent>()
                        .AddComponent<LandedIconComponent>()
                        .AddComponent<TransitionComponent>()
                        .AddComponent<Slot137IconsCashComponent>()
                        .AddComponent<Slot264JackpotComponent>()
                        .AddComponent<CompositeLandingAnimatorComponent>()
                        .AddComponent<Slot137SoundComponent>()
                        .AddComponent<Slot137RespinSoundsComponent>()
                        .AddComponent<Slot238StartSlotPopupComponent>()
                        .AddComponent<RandomSlotSoundsComponent>()
                        .AddComponent<Slot264TotalWinAnimationComponent>();
            // This comes last, so the replacement sees every component added by the chain above.
            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<TelmeRia.Core.ReelNetAPI.SpinResponse>();
        }
    }
}
