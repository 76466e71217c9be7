// Slot223BuilderModule, Slot231BuilderModule import Slots.Common.Core.IconsLogic.Masters and use no type of it;
// this declares the namespace so the import resolves.
namespace Slots.Common.Core.IconsLogic.Masters
{
}
