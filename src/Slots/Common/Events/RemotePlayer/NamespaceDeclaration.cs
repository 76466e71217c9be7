// CabaretRougeActionPlanBuilder imports Slots.Common.Events.RemotePlayer and uses no type of it; this declares
// the namespace so the import resolves.
namespace Slots.Common.Events.RemotePlayer
{
}
