// Slot188's BingoHelper imports Slots.Common.Infra.API and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.Infra.API
{
}
