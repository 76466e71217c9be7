/*
 * Builds a plain FooterWithoutLines from the response wrapper's auto-spin flag and the event
 * aggregator, through PostConstructionFactory with the footer scene.
 */
namespace TelmeRia.Slot.Footer {
    using TelmeRia.PririTix;
    using TelmeRia.Slot.SlotCommon;

    public class FooterWithoutLinesNoStateMachineComponent : FooterComponent {
        protected override SpinStopFooter CreateFooter(LoadContext context, Slots.Common.SlotUi.Footer.ISlotFooter footerScene) {
            return PostConstructionFactory.Create(() => new FooterWithoutLines(context.ResponseWrapper.AutoSpinEnabled, context.EventAggregator), footerScene);
        }
    }
}
