// Slot141DenominationPanelComponent imports TelmeRia.Slot.Slot.Slot122.Events and uses no type of it;
// this declares the namespace so the import resolves.
namespace TelmeRia.Slot.Slot.Slot122.Events
{
}
