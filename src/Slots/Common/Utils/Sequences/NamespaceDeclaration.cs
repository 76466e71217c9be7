// Slot155Helper, Slot155IconModelComponent and others import Slots.Common.Utils.Sequences and use no type of it;
// this declares the namespace so the import resolves.
namespace Slots.Common.Utils.Sequences
{
}
