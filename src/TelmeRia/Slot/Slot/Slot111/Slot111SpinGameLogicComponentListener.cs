using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot111
{
    /// <summary>
    /// Slot111's spin, stop and max-bet handling: the common listener's (no part gives Slot111 any of its own).
    /// </summary>
    internal class Slot111SpinGameLogicComponentListener : SpinGameLogicComponentListener
    {
        public Slot111SpinGameLogicComponentListener(FooterComponent footerComponent) : base(footerComponent)
        {
        }
    }
}
