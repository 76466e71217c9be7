// DrawOrderController (TelmeRia.Slot.Components.DrawOrder) imports TelmeRia.Slot.SlotCommon.DrawOrderController
// and uses no type of it; this declares the namespace so the import resolves.
namespace TelmeRia.Slot.SlotCommon.DrawOrderController
{
}
