// ReconnectPopup imports Slots.Common.DI and uses no type of it; this declares the namespace so the import
// resolves.
namespace Slots.Common.DI
{
}
