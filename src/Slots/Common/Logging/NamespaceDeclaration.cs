// Slot237AccumulatorActivateProgress imports Slots.Common.Logging and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.Logging
{
}
