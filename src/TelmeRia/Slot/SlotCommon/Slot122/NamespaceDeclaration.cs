// No file of the parts declares TelmeRia.Slot.SlotCommon.Slot122, which 8 of them import; this declares
// the namespace so the imports resolve.
namespace TelmeRia.Slot.SlotCommon.Slot122
{
}
