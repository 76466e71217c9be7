// Slot200MonopolyPopup imports Slots.Common.Bridge.Game.Information.Common.Presenter.ComponentPresenters.Layouts
// and uses no type of it; this declares the namespace so the import resolves.
namespace Slots.Common.Bridge.Game.Information.Common.Presenter.ComponentPresenters.Layouts
{
}
