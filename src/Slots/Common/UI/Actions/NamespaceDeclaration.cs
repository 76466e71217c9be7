// Slot238FreeSpinLineAction imports Slots.Common.UI.Actions and uses no type of it; this declares the namespace
// so the import resolves.
namespace Slots.Common.UI.Actions
{
}
