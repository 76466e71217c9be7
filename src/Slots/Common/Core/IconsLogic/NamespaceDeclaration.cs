// Slot223BuilderModule, Slot231BuilderModule and others import Slots.Common.Core.IconsLogic and use no type of
// it; this declares the namespace so the import resolves.
namespace Slots.Common.Core.IconsLogic
{
}
