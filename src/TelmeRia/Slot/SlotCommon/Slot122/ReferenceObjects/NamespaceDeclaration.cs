// No file of the parts declares TelmeRia.Slot.SlotCommon.Slot122.ReferenceObjects, which 3 of them
// import; this declares the namespace so the imports resolve.
namespace TelmeRia.Slot.SlotCommon.Slot122.ReferenceObjects
{
}
