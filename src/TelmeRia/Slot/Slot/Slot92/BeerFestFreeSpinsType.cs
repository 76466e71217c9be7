/*
 * Enumerates Slot92 free spins types, with None as the default zero value.
 */
namespace TelmeRia.Slot.Slot.Slot92;

public enum BeerFestFreeSpinsType
{
    None,
    Ordinary,
    Sticky,
    Cloning
}
