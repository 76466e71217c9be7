// Slot200MonopolyPopup imports Slots.Common.Scene.Widgets.Popups and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Scene.Widgets.Popups
{
}
