// Bonus281ScreenUiControl.3 imports Slots.Common.Configs and uses no type of it; this declares the namespace so
// the import resolves.
namespace Slots.Common.Configs
{
}
