// Bonus283ScreenUiControl.Partial imports Slots.Common.Scene.Fsm and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Scene.Fsm
{
}
