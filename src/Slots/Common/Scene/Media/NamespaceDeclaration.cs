// PalaceLeavesBarWalkthroughUiControl imports Slots.Common.Scene.Media and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Scene.Media
{
}
