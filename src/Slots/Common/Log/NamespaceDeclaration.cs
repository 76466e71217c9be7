// AndroidEventAggregator and two Slot147 files import Slots.Common.Log and use no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Log
{
}
