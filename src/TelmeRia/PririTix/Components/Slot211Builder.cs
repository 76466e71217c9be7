/*
 * Builds the Slot211 component set on the multi-engine state-machine builder. Unlike the builders
 * beside it, it mostly adds components without anchors. It then swaps the extra-win components for
 * their after-bonus state-machine forms keyed to SpinResponse and drops the free double XP
 * component. Last, it places the Slot211 jackpot component in front of the after-bonus mega-win
 * component.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine.AfterBonus;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot211;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Generic so the component list can be reused with another MultiEngineComponentsBuilderModule;
    /// the closed class below fixes Slot211BuilderModule.
    /// </summary>
    public class Slot211Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule>
        where TModule : MultiEngineComponentsBuilderModule, new()
    {
        public Slot211Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
          
            // Components here are added in written order with no anchors, and
            // Slot203JackpotTooltipComponent is the Slot203 type, not a Slot211 one.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Shared.Slot.SlotCommon.GameStateMachine.State.StateMachineStateComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<AlternativeAutoSpinsSoundComponent>()
                .AddComponent<Slot203JackpotTooltipComponent>()
                .AddComponent<Slot211MultiplierFeatureComponent>()
                .AddComponent<StartSlotPopupComponent>()
                .AddComponent<ConditionalWelcomeSoundComponent>()
                .AddComponent<ConditionalRandomSlotSoundComponent>()
                ;

            // Must run before the InsertBefore below, whose anchor MegaWinAfterBonusStmComponent
            // takes the same SpinResponse type argument as this replacement.
            Bootstrapper.ReplaceExtraWinComponentsWithAfterBonusStateMachine<SpinResponse>();
            Bootstrapper.RemoveComponent<Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent>();
           
            // Placed last so the jackpot component sits in front of the after-bonus mega-win
            // component that the replacement above brings in.
            Bootstrapper.InsertBefore<Slot211JackpotComponent, MegaWinAfterBonusStmComponent<SpinResponse>>();
        }

    }

    /// <summary>
    /// Binds the generic builder to Slot211BuilderModule.
    /// </summary>
    public class Slot211Builder : Slot211Builder<Slot211BuilderModule>
    {
        public Slot211Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
