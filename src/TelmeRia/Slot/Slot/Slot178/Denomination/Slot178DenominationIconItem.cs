/*
 * Denomination item that adds an integer id and a tooltip component to the base entry.
 */
using TelmeRia.Slot.Common.Denomination;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot178.Denomination
{
    public class Slot178DenominationIconItem : DenominationItem
    {
        public int Id { get; set; }
        public GameComponent IconTooltip { get; set; }
    }
}
