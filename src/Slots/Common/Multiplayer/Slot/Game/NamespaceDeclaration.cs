// MiniGame124 imports Slots.Common.Multiplayer.Slot.Game and uses no type of it; this declares the namespace so
// the import resolves.
namespace Slots.Common.Multiplayer.Slot.Game
{
}
