// CabaretRougeBaseDancersComponent imports Slots.Common.Managers.Meters and uses no type of it; this declares
// the namespace so the import resolves.
namespace Slots.Common.Managers.Meters
{
}
