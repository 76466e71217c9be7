// DragonReelsController imports Slots.Common.Enums and uses no type of it; this declares the namespace so the
// import resolves.
namespace Slots.Common.Enums
{
}
