/*
 * Footer component that creates the footer as a MermaidFantasyFooter and keeps a reference to it.
 */
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Slot.Slot90
{
    class MermaidFantasyFooterComponent : FooterWithGameStateMachine
    {
        private MermaidFantasyFooter _mermaidFantasyFooter;

        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            // The footer is created through PostConstructionFactory with the footer scene, and the
            // same instance is stored and returned.
            _mermaidFantasyFooter = PostConstructionFactory.Create<MermaidFantasyFooter, ISlotFooter>(
                    () => new MermaidFantasyFooter(
                        context.ResponseWrapper.AutoSpinEnabled,
                        context.EventAggregator),
                    footerScene);
            return _mermaidFantasyFooter;
        }
    }
}
