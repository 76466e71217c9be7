// DynamicPaytablePopupController imports Slots.Common.Interfaces.UI and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Interfaces.UI
{
}
