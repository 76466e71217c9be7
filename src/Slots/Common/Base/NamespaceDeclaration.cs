// MiniGame102 imports Slots.Common.Base and uses no type of it; this declares the namespace so the import
// resolves.
namespace Slots.Common.Base
{
}
