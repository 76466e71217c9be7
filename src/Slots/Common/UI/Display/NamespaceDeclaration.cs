// MiniGame166 imports Slots.Common.UI.Display and uses no type of it; this declares the namespace so the import
// resolves.
namespace Slots.Common.UI.Display
{
}
