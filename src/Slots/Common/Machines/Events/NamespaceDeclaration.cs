// ExtraWinMessagingListenerComponent imports Slots.Common.Machines.Events and uses no type of it; this declares
// the namespace so the import resolves.
namespace Slots.Common.Machines.Events
{
}
