// SpecialSupportPopup imports Slots.Common.Utils.Threading and uses no type of it; this declares the namespace
// so the import resolves.
namespace Slots.Common.Utils.Threading
{
}
