// Slot61FreeFallGameStateMachineComponent imports Slots.Common.Model and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Model
{
}
