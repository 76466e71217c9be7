/*
 * Handles free spin count updates. The base handler runs first, and the footer indicator is then
 * set to its empty state, so it has the last say over the indicator.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext;


namespace TelmeRia.Slot.Slot.Slot249
{
    internal class Slot249FooterWithTotalWinComponent : FooterWithTotalWinComponent
    {
        public override void Handle(UpdateCount message)
        {
            base.Handle(message);
            Footer.SlotFooter.Indicator_Empty();
        }
    }
}
