// Slot270BookPopupController imports Slots.Common.Utils.Extensions and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Utils.Extensions
{
}
