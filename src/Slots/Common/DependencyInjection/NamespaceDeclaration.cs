// Slot237AccumulatorActivateProgress imports Slots.Common.DependencyInjection and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.DependencyInjection
{
}
