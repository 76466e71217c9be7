/*
 * Jackpot panel item that also holds every bitmap text node showing that jackpot's value.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot184.Jackpot
{
    public class Slot184JackpotPanelItem : JackpotPanelItem
    {
        public BitmapTextNode[] TextComponents;
    }
}
