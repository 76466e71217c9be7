// MiniGame190.2 imports Slots.Common.ViewModel and uses no type of it; this declares the namespace so the import
// resolves.
namespace Slots.Common.ViewModel
{
}
