/*
 * Enumerates Slot280 game modes: one mixed base mode, four numbered variants per phase, and a
 * giant-reel respins variant.
 */
namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

public enum Slot280GameMode
{
    BaseGameMixedMode,
    BaseGameMode1,
    BaseGameMode2,
    BaseGameMode3,
    BaseGameMode4,
    FreeSpinsMode1,
    FreeSpinsMode2,
    FreeSpinsMode3,
    FreeSpinsMode4,
    ReSpinsMode1,
    ReSpinsMode2,
    ReSpinsMode3,
    ReSpinsMode4,
    ReSpinsMode2GiantReel
}
