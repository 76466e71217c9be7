/*
 * After the base footer handles a finished scatter, switches the footer out of scatter mode.
 */
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot48
{
    internal class Slot48FooterComponent : FooterComponent
    {
        protected override void ScatterFinished()
        {
            base.ScatterFinished();
            _footer.SetScatterMode(false);
        }
    }
}
