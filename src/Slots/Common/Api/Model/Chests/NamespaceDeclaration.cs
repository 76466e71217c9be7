// MiniGame58 imports Slots.Common.Api.Model.Chests and uses no type of it; this declares the namespace so the
// import resolves.
namespace Slots.Common.Api.Model.Chests
{
}
