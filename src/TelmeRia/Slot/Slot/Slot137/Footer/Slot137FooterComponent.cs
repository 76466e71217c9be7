/*
 * Binds the generic footer component to the total-win footer without lines.
 */
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot137.Footer
{
    internal class Slot137FooterComponent : Slot137FooterComponent<FooterWithTotalWinWithoutLines>
    {
    }
}
