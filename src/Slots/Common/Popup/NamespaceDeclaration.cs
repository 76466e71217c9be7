// OneConnectLoginInAppPopup imports Slots.Common.Popup and uses no type of it; this declares the namespace so
// the import resolves.
namespace Slots.Common.Popup
{
}
