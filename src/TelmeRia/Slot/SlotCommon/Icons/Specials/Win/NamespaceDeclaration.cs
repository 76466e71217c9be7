// Slot270WatermarkComponent imports TelmeRia.Slot.SlotCommon.Icons.Specials.Win and uses no type of it; this declares the namespace so the import resolves.
namespace TelmeRia.Slot.SlotCommon.Icons.Specials.Win
{
}
