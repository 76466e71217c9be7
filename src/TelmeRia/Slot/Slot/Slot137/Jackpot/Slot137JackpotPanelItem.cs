/*
 * Jackpot panel item that carries a DoNotCount flag, true by default.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;

namespace TelmeRia.Slot.Slot.Slot137.Jackpot
{
    public class Slot137JackpotPanelItem : JackpotPanelItem
    {
        public bool DoNotCount = true;
    }
}
