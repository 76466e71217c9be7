/*
 * Reuses the Slot245 jackpot component unchanged, typing its panel with Slot221 jackpot panel
 * items.
 */
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Slot.Slot245;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256JackpotComponent : Slot245JackpotComponent
    {
        public Slot256JackpotComponent(IJackpotDataProvider dataProvider, IJackpotPanel<TelmeRia.Slot.Slot.Slot221.Jackpot.Slot221JackpotPanelItem> panel)
            : base(dataProvider, panel)
        { }
    }
}
