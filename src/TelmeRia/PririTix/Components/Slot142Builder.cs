/*
 * Reconfigures the multi-engine base builder's components for Slot142BuilderModule. After the
 * inherited registration, three components are removed: big-win, mega-win and the common wild
 * activator. Eleven components are then appended, among them a custom extra-win component, the
 * Slot142 random-wild and jackpot components, and a multi-engine icon draw order.
 */
using Autofac;
using TelmeRia.Shared.PririTix.Components;
using BuilderModules = TelmeRia.Slot.BootstrapperModules;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
using ExtraWinsComponents = TelmeRia.Slot.ExtraWinsComponents;
using MultiEngine = TelmeRia.Slot.MultiEngine;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot142Builder : MultiEngineGameStateMachineIocBuilder<BuilderModules.Slot142BuilderModule>
    {
        public Slot142Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
    	{
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // Removal runs before the additions below. None of the three removed types is added
            // back later in this method.
            Bootstrapper
                .RemoveComponent<ExtraWinsComponents.BigWinComponent>()
                .RemoveComponent<ExtraWinsComponents.MegaWinComponent>()
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>();

            // Nothing in this chain names an anchor, so the placement of these components is set
            // by AddComponent and by their order here.
            Bootstrapper
                .AddComponent<Slot.Components.LandingAnimator.LandedIconComponent>()
                .AddComponent<Slot.Components.LandingAnimator.CompositeLandingAnimatorComponent>()
                .AddComponent<Slot.Slot.Slot142.RandomWild.Slot142RandomWildComponent>()
                .AddComponent<ExtraWinsComponents.CustomExtraWinComponent>()
                .AddComponent<SlotCommon.StartSlotPopupComponent>()
                .AddComponent<SlotCommon.TotalWinAnimationComponent>()
                .AddComponent<MultiEngine.MultiEngineIconsDrawOrderComponent>()
                .AddComponent<Slot.Slot.Slot142.Slot142JackpotComponent>()
                .AddComponent<SlotCommon.AlternativeAutoSpinsSoundComponent>()
                .AddComponent<Shared.Slot.Components.InfoTooltip.InfoTooltipComponent>()
                .AddComponent<SlotCommon.AdditionalFreeSpinsBgComponent>();
        }
    }
}
