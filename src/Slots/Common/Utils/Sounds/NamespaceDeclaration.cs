// HotspotLogicComponent imports Slots.Common.Utils.Sounds and uses no type of it; this declares the namespace so
// the import resolves.
namespace Slots.Common.Utils.Sounds
{
}
