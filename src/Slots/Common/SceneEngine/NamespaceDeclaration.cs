// TutorialDynamicAssets imports Slots.Common.SceneEngine and uses no type of it; this declares the namespace so
// the import resolves.
namespace Slots.Common.SceneEngine
{
}
