/*
 * Defines a generic builder over the multi-engine base builder, and a non-generic Slot147Builder
 * that binds it to Slot147BuilderModule. The override runs the inherited registration and then
 * works through one fluent chain. It removes the common wild activator and the line renderer and
 * inserts the Slot147 jackpot component after the footer sound component. It then appends the
 * Slot147 wild, mystery-symbol, landing, sound, floating-text and good-fortune components along
 * with shared draw-order, popup, tooltip and background components.
 */
using Autofac;
using TelmeRia.Shared.PririTix.Components;
using BuilderModules = TelmeRia.Slot.BootstrapperModules;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
using Footer = TelmeRia.Slot.Footer;
using MultiEngine = TelmeRia.Slot.MultiEngine;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot147Builder : Slot147Builder<BuilderModules.Slot147BuilderModule>
    {
        public Slot147Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }

    /// <summary>
    /// T must be a MultiEngineComponentsBuilderModule with a public parameterless constructor, so
    /// the non-generic subclass above only supplies a module type.
    /// </summary>
    public class Slot147Builder<T> : MultiEngineGameStateMachineIocBuilder<T> 
        where T: Shared.BootstrapperModules.MultiEngineComponentsBuilderModule, new()
    {
        public Slot147Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
    	{
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            
            // The landed-icon step uses a Slot147-specific component rather than the shared
            // LandedIconComponent, added ahead of CompositeLandingAnimatorComponent. No MoveBefore
            // reorders the footer here, so the jackpot component is placed relative to
            // FooterSoundComponent's inherited position.
            Bootstrapper.RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>()
                .RemoveComponent<EnvironmentComponents.LineRendererComponent>()
                .InsertAfter<Slot.Slot.Slot147.Jackpot.Slot147JackpotComponent, Footer.FooterSoundComponent>()
                .AddComponent<Slot.Slot.Slot147.Slot147ExpandedWildComponent>()
                .AddComponent<Slot.Slot.Slot147.Slot147MysterySymbolComponent>()
                .AddComponent<Slot.Slot.Slot147.LandingAnimators.Slot147LandedIconComponent>()
                .AddComponent<SlotCommon.TotalWinAnimationComponent>()
                .AddComponent<MultiEngine.MultiEngineIconsDrawOrderComponent>()
                .AddComponent<SlotCommon.StartSlotPopupComponent>()
                .AddComponent<Slot.Components.LandingAnimator.CompositeLandingAnimatorComponent>()
                .AddComponent<Slot.Slot.Slot147.Slot147SoundComponent>()
                .AddComponent<Shared.Slot.Components.InfoTooltip.InfoTooltipComponent>()
                .AddComponent<SlotCommon.AdditionalFreeSpinsBgComponent>()
                .AddComponent<Slot.Slot.Slot147.Slot147FloatingTextComponent>()
                .AddComponent<Slot.Slot.Slot147.Slot147GoodFortuneComponent>();
    	}
    }
}
