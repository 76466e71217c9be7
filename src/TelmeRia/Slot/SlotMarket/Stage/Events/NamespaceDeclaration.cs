// Slot179MonsterBookComponent imports TelmeRia.Slot.SlotMarket.Stage.Events and uses no type of it; this
// declares the namespace so the import resolves.
namespace TelmeRia.Slot.SlotMarket.Stage.Events
{
}
