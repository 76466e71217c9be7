/*
 * Builds this slot's component set over the multi-engine state machine builder. The generic
 * Slot218Builder<TModule> holds all the setup, so any module type that derives from
 * MultiEngineComponentsBuilderModule and has a parameterless constructor can reuse it. The
 * non-generic class only closes it over Slot218BuilderModule. AddComponentsInternal works in steps
 * on the shared Bootstrapper: base registration, removal of the common wild and extra-win
 * components, appending this slot's components, and finally placing two components relative to
 * existing ones.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot178;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot218.DataProvider;
using TelmeRia.Slot.Slot.Slot218.IconsPriceProvider;
using TelmeRia.Slot.Slot.Slot218.Progressive;
using TelmeRia.Slot.Slot.Slot218.Respins;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot218Builder : Slot218Builder<Slot218BuilderModule>
    {
        public Slot218Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }

    public class Slot218Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule> where TModule : MultiEngineComponentsBuilderModule, new()
    {
        public Slot218Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Base registration comes first so the removals below act on the set it produced.
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveCommonExtraWinComponents();
            // The reel engine is the only add here given an argument, 0; every other add uses the
            // overload without one.
            Bootstrapper
                .AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<StateMachineStateComponent>()
                .AddComponent<StartSlotPopupComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<Slot218ResponseProvider>()
                .AddComponent<Slot218ResponseCorrector>()
                .AddComponent<Slot178FreeSpinsBgComponent>()
                .AddComponent<CustomBackgroundComponent>()
                .AddComponent<Slot218RespinsAnimator>()
                .AddComponent<Slot218RespinWinLinesPlayer>()
                .AddComponent<Slot218JackpotTooltipComponent>()
                .AddComponent<Slot218IconsValueProvider>()
                .AddComponent<Slot218ReelIconsValueComponent>()
                .AddComponent<Slot218TetrisAnimator>()
                .AddComponent<Slot218ProgressiveAnimator>()
                .AddComponent<Slot218Switcher>()
                .AddComponent<MultiEngineStickyIconsDrawOrderComponent>()
                .AddComponent<Slot124OrdinaryNudgingComponent>()
                .AddComponent<Slot218JackpotsComponent>()
                .AddComponent<Slot218ProgressiveComponent>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<ConditionalRandomSlotSoundComponent>();
            // These placements run after the removal of the common extra-win components above, so
            // this ExtraWinComponent is placed next to ScaleComponent only once that removal has
            // finished.
            Bootstrapper
                .InsertAfter<Slot218MultiEngineDefaultReelEngineComponent, ReelEngineComponentBase>()
                .InsertAfter<ExtraWinComponent, ScaleComponent>();
        }
    }
}
