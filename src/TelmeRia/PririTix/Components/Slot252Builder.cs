/*
 * Sets up the slot 252 game. The non-generic builder only fixes the module to
 * Slot252BuilderModule, while the generic builder holds the setup so any
 * MultiEngineComponentsBuilderModule can reuse it. The setup keeps the base registrations, removes
 * the common wild activator, and adds the reel engine, sticky-icon, respin counter, cash-icon,
 * jackpot tooltip, sound, landing and state-machine components. It then swaps the extra-win
 * components for state-machine versions keyed to SpinResponse, drops FreeDoubleXpComponent and
 * places the jackpot component against the mega-win state-machine component.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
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
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot252.StickyIcons;
using TelmeRia.Slot.Slot.Slot204.Jackpot;
using TelmeRia.Slot.Slot.Slot252.Jackpot;
using TelmeRia.Slot.Slot.Slot252.Footer;

namespace TelmeRia.PririTix.Components
{
    public class Slot252Builder : Slot252Builder<Slot252BuilderModule>
    {
        public Slot252Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }
    }

    public class Slot252Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule>
        where TModule : MultiEngineComponentsBuilderModule, new()
    {
        public Slot252Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();

            // The reel engine is the only component in this chain added with an explicit argument,
            // 0.
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<Slot252StickyIconComponent>()
                .AddComponent<Slot137RespinCounterPanelComponent>()
                .AddComponent<Slot137IconsCashComponent>()
                .AddComponent<Slot252TotalWinAnimationComponent>()
                .AddComponent<Slot204JackpotTooltipComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<ConditionalRandomSlotSoundComponent>()
                .AddComponent<ConditionalWelcomeSoundComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<StateMachineStateComponent>()
                .AddComponent<TransitionComponent>();

            // Runs after the add chain and before the InsertBefore below, whose anchor
            // MegaWinStmComponent<SpinResponse> uses the same SpinResponse type argument as this
            // call.
            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<SpinResponse>();
            Bootstrapper.RemoveComponent<FreeDoubleXpComponent>();
            Bootstrapper.InsertBefore<Slot252JackpotComponent, MegaWinStmComponent<SpinResponse>>();
        }
    }
}
