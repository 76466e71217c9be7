// PaytableWithDynamicAssetsPopup imports Slots.Common.ResourceBundles and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.ResourceBundles
{
}
