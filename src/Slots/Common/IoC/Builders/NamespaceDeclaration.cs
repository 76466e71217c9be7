// Slot264SlotParams imports Slots.Common.IoC.Builders and uses no type of it; this declares the namespace so the
// import resolves.
namespace Slots.Common.IoC.Builders
{
}
