// Slot223BuilderModule, Slot22BuilderModule and others import Slots.Common.Resolution and use no type of it;
// this declares the namespace so the import resolves.
namespace Slots.Common.Resolution
{
}
