// Slot256BuilderModule imports Slots.Common.GraphicsManager and uses no type of it; this declares the namespace
// so the import resolves.
namespace Slots.Common.GraphicsManager
{
}
