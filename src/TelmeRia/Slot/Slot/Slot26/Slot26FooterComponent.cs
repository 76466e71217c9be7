/*
 * After scatter handling finishes in the base footer component, the footer is switched out of
 * scatter mode.
 */
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot26
{
    internal class Slot26FooterComponent : FooterComponent
    {
        protected override void ScatterFinished()
        {
            base.ScatterFinished();
            _footer.SetScatterMode(false);
        }
    }
}
