// ISlotGame imports Slots.Common.Contracts.Models and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.Contracts.Models
{
}
