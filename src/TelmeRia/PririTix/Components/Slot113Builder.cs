/*
 * Holds two builders on the common state machine base, and each edits the default list after the
 * base class fills it. Slot113Builder drops the shared wild activator, places three game
 * components in front of MegaWinComponent and appends the rest. Slot114Builder moves the footer
 * ahead of its sound component, shifts BaseActionPlanBuilderComponent and threads a chain of
 * insertions, each anchored on the one before.
 */
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.InnerTickableJackpot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot113;
using TelmeRia.Slot.Slot.Slot94;
using TelmeRia.Slot.SlotCommon;
using Footer = TelmeRia.Slot.Footer;

namespace TelmeRia.PririTix.Components
{
    public class Slot113Builder : CommonGameStateMachineBuilderNew<Slot113BuilderModule>
    {
        public Slot113Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>();

            // All three share MegaWinComponent as their anchor, so their order among themselves is
            // set by how InsertBefore places an item beside earlier insertions.
            Bootstrapper
                .InsertBefore<Slot113DoorOpenerComponent, MegaWinComponent>()
                .InsertBefore<Slot113JackpotPanelComponent, MegaWinComponent>()
                .InsertBefore<Slot113RandomMultiplierComponent, MegaWinComponent>();

            // These are added without an anchor, unlike the group above.
            Bootstrapper
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<StartSlotPopupComponent>()
                .AddComponent<Slot113RandomWildComponent>()
                .AddComponent<Slot113WildReelComponent>()
                .AddComponent<AnticipatorIconActivatorComponent>()
                .AddComponent<Slot113AnticipatorIconComponent>()
                .AddComponent<Slot113AutoSpinSoundComponent>();
        }
    }

    public class Slot114Builder : CommonGameStateMachineBuilderNew<Slot114BuilderModule>
    {
        public Slot114Builder(SlotBootstrapper componentCollection) : base(componentCollection)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // BaseActionPlanBuilderComponent is removed here and inserted again after
            // UpperOrderedIconsDrawOrderComponent, which moves it. StartSlotPopupComponent then
            // anchors on it, so the re-insertion must come first. Every InsertAfter from the draw
            // order on anchors on the type placed just before it, ending with the tickable jackpot
            // panel.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<BaseActionPlanBuilderComponent>()
                .MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>()
                .InsertAfter<Shared.Slot.Components.DrawOrder.UpperOrderedIconsDrawOrderComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .InsertAfter<BaseActionPlanBuilderComponent, Shared.Slot.Components.DrawOrder.UpperOrderedIconsDrawOrderComponent>()
                .InsertAfter<StartSlotPopupComponent, BaseActionPlanBuilderComponent>()
                .InsertAfter<TotalWinAnimationComponent, ReelsTouchAreaComponent>()
                .InsertAfter<RandomSlotSoundsComponent, TotalWinAnimationComponent>()
                .InsertAfter<AnticipatorIconActivatorComponent, RandomSlotSoundsComponent>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, AnticipatorIconActivatorComponent>()
                .InsertAfter<InnerTickableJackpotPanelComponent, AlternativeFreeSpinsBgSoundComponent>();
        }
    }
}
