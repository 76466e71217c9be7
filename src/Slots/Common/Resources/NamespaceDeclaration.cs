// Slot237AccumulatorStateProgress, Slot237DynamicPaytablePopup and others import Slots.Common.Resources and use
// no type of it; this declares the namespace so the import resolves.
namespace Slots.Common.Resources
{
}
