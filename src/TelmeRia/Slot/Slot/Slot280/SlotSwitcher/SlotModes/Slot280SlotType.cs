/*
 * Enumerates Slot280 slot types, four per phase plus giant-reel second free spins and respins
 * slots, so ordinals differ from Slot280GameMode's.
 */
namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

public enum Slot280SlotType
{
    BaseGameSlot1,
    BaseGameSlot2,
    BaseGameSlot3,
    BaseGameSlot4,
    FreeSpinsSlot1,
    FreeSpinsSlot2,
    FreeSpinsSlot2GiantReel,
    FreeSpinsSlot3,
    FreeSpinsSlot4,
    ReSpinsSlot1,
    ReSpinsSlot2,
    ReSpinsSlot2GiantReel,
    ReSpinsSlot3,
    ReSpinsSlot4
}
