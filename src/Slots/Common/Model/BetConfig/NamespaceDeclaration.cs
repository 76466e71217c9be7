// CabaretRougeBaseDancersComponent imports Slots.Common.Model.BetConfig and uses no type of it; this declares
// the namespace so the import resolves.
namespace Slots.Common.Model.BetConfig
{
}
