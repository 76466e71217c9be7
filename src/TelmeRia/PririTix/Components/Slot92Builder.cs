/*
 * Edits the common game state machine component list for Slot92 after the base class fills it. It
 * removes the shared wild activator and moves the footer before the footer sound. It then appends
 * Slot92's own sound, draw order, scatter and wild components, and places the action plan builder,
 * win-level experience components, reels touch area and start bonus after components added earlier
 * in the same chain, so those moves rely on that order.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Slot.Slot92;
    using TelmeRia.Slot.Slot.Slot92.Wilds;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using Footer = TelmeRia.Slot.Footer;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    /// <summary>
    /// Builds the component list for Slot92 on top of the common game state machine list.
    /// </summary>
    public class Slot92Builder : CommonGameStateMachineBuilderNew<Slot92BuilderModule>
    {
        public Slot92Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // This runs first so that the list already holds the components that the removal and
            // moves below act on.
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>();

            this.Bootstrapper
                .MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>();

            // The action plan builder is moved after Slot92OrdinaryWildsComponent, so that
            // component must be added first.
            this.Bootstrapper
                .AddComponent<SlotCommon.WelcomeSoundComponent>()
                .AddComponent<Slot92IconsDrawOrderComponent>()
                .AddComponent<SlotCommon.AlternativeFreeSpinsBgSoundComponent>()
                .AddComponent<Slot92ScatterGameSelectorComponent>()
                .AddComponent<Slot92RandomWildsComponent>()
                .AddComponent<Slot92CloningWildsComponent>()
                .AddComponent<Slot92StickyWildsComponent>()
                .AddComponent<Slot92OrdinaryWildsComponent>()
                .MoveAfter<EnvironmentComponents.BaseActionPlanBuilderComponent, Slot92OrdinaryWildsComponent>()
                .AddComponent<SlotCommon.RandomSlotSoundsComponent>()
                .MoveWinLevelExpComponentsAfter<EnvironmentComponents.BaseActionPlanBuilderComponent>()
                .MoveAfter<EnvironmentComponents.ReelsTouchAreaComponent, SlotCommon.RandomSlotSoundsComponent>()
                .MoveAfter<StartBonusComponent, SlotCommon.RandomSlotSoundsComponent>();
        }
    }
}
