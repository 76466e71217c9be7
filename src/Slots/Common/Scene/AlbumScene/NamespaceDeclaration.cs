// BoardChallengeGameUiControlFactoryBase imports Slots.Common.Scene.AlbumScene and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.Scene.AlbumScene
{
}
