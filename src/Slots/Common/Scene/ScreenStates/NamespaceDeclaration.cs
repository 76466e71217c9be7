// Bonus283ScreenUiControl.8 imports Slots.Common.Scene.ScreenStates and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Scene.ScreenStates
{
}
