using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot89
{
    /// <summary>
    /// Slot89's footer: the footer without lines driven by the game state machine, as its sibling
    /// Slot77 (the same Jekylls Jackpot components, see Slot89Builder) registers it.
    /// </summary>
    internal class Slot89FooterComponent : FooterWithGameStateMachine<FooterWithoutLines>
    {
    }
}
