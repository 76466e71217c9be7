/*
 * Plain data for one sticky battle icon: icon and monster ids, a price, and the holder node and UI
 * scene that show it.
 */
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.Ui;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons;

internal class Slot272StickedIcon
{
    public int IconId { get; set; }
    public int MonsterId { get; set; }
    public double Price { get; set; }
    
    public AbstractNode Holder { get; set; }
    public Slot272StickyIconUiControl IconScene { get; set; }
}
