/*
 * Supplies slot 276's footer to the total-win footer base: it records the footer type globally,
 * then builds a Slot276Footer from the load context's autospin flag and event aggregator plus the
 * injected condition provider.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.SlotUi;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Slot.Slot276.Footer
{
    internal class Slot276FooterComponent : FooterWithTotalWinComponent<Slot276Footer>
    {
        private readonly IConditionProvider _conditionProvider;
        
        public Slot276FooterComponent(IConditionProvider conditionProvider)
        {
            _conditionProvider = conditionProvider;
        }

        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            // The footer type is written to shared machine parameters before the footer object is
            // created.
            MachineEnvironment.SlotParams.FooterType = FooterType.TotalWin;

            return PostConstructionFactory.Create(() => new Slot276Footer(context.ResponseWrapper.AutoSpinEnabled, context.EventAggregator, _conditionProvider), footerScene);
        }
    }
}
