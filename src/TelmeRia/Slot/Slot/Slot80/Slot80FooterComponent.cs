/*
 * Gives the state-machine-driven footer component a Slot80Footer. It is built through
 * PostConstructionFactory together with the footer scene, using the auto-spin flag from the
 * response wrapper.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using TelmeRia.PririTix;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.SlotCommon;

    using Slots.Common.SlotUi.Footer;

    internal class Slot80FooterComponent : FooterWithGameStateMachine
    {
        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            return
                PostConstructionFactory.Create<Slot80Footer, ISlotFooter>(
                    () => new Slot80Footer(context.ResponseWrapper.AutoSpinEnabled, context.EventAggregator),
                    footerScene);
        }
    }
}
