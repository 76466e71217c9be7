// MiniGamePluginV3 imports TelmeRia.Shared.Slot.Controls and uses no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Shared.Slot.Controls
{
}
