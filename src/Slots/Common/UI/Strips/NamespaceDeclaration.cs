// Slot256BuilderModule imports Slots.Common.UI.Strips and uses no type of it; this declares the namespace so the
// import resolves.
namespace Slots.Common.UI.Strips
{
}
