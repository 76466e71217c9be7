// Slot223BuilderModule, Slot231BuilderModule and others import Slots.Common.Core.IconsAnimation.Core and use no
// type of it; this declares the namespace so the import resolves.
namespace Slots.Common.Core.IconsAnimation.Core
{
}
