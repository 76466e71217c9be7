// Slot223BuilderModule, Slot231BuilderModule import Slots.Common.Core.Legacy.Model and use no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.Core.Legacy.Model
{
}
