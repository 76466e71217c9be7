// MiniGamePluginV3, MiniGamePluginV3.2 and others import Slots.Common.Slot.Model and use no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.Slot.Model
{
}
