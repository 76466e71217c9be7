// Bonus281ScreenUiControl.3 imports Slots.Common.Contracts.UserInterface and uses no type of it; this declares
// the namespace so the import resolves.
namespace Slots.Common.Contracts.UserInterface
{
}
