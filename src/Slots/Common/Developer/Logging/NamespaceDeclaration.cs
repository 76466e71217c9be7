// Bonus283ScreenUiControl.8 imports Slots.Common.Developer.Logging and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Developer.Logging
{
}
