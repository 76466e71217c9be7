// PaytablePopupComponent imports Slots.Common.Slot.DynamicAssets and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Slot.DynamicAssets
{
}
