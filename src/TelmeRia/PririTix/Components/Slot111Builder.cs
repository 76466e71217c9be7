/*
 * Builds the component list for Slot111. The common set from CommonComponentsBuilderNew is created
 * first. The common wild activator is then removed, the game's feature components are appended,
 * and several components are moved or inserted next to existing ones. Taking the module as T lets
 * another module reuse exactly this component arrangement.
 */
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot111;
using TelmeRia.Slot.Slot.Slot94;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Generic so that modules other than Slot111BuilderModule can reuse the same component set; T
    /// must be an Autofac module with a parameterless constructor.
    /// </summary>
    public class Slot111Builder<T> : CommonComponentsBuilderNew<T> where T : Autofac.Core.IModule, new()
    {
        public Slot111Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }

        protected override void AddComponentsInternal()
        {
            // Runs first so the removal, moves and inserts below act on the list the base has
            // already filled.
            base.AddComponentsInternal();
            // The steps apply in call order. In MoveBefore, InsertAfter and InsertBefore the
            // second type argument is the anchor, so Slot111WildActivatorComponent goes in right
            // after ScaleComponent and FooterComponent moves ahead of FooterSoundComponent.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .AddComponent<Slot111ProgressiveComponent>()
                .AddComponent<Slot111FreeSpinsComponent>()
                .AddComponent<Slot111TooltipComponent>()
                .AddComponent<Slot111RandomMultiplierComponent>()
                .AddComponent<DefaultIconsDrawOrderComponent>()
                .AddComponent<AnticipatorIconActivatorComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<RandomVoiceComponent, FreeDoubleXpComponent>()
                .InsertAfter<Slot111WildActivatorComponent, ScaleComponent>()
                .InsertBefore<StartSlotAnimationV3Component, StartBonusComponent>();

        }
    }

    /// <summary>
    /// Binds the generic builder to its default module.
    /// </summary>
    public class Slot111Builder : Slot111Builder<TelmeRia.Slot.BootstrapperModules.Slot111BuilderModule>
    {
        /// <summary>
        /// Only forwards the bootstrapper; all component choices come from Slot111Builder&lt;T&gt;.
        /// </summary>
        public Slot111Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
