// MiniGame179Chest imports Slots.Common.Logic and uses no type of it; this declares the namespace so the import
// resolves.
namespace Slots.Common.Logic
{
}
