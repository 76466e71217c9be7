// MultiplierSlotGame imports Slots.Common.Scene.Buttons and uses no type of it; this declares the namespace so
// the import resolves.
namespace Slots.Common.Scene.Buttons
{
}
