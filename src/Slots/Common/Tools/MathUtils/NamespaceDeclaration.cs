// Slot155Helper, Slot155IconModelComponent and others import Slots.Common.Tools.MathUtils and use no type of it;
// this declares the namespace so the import resolves.
namespace Slots.Common.Tools.MathUtils
{
}
