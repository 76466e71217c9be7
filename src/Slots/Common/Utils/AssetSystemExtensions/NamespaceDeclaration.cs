// MiniGame185Shop1 imports Slots.Common.Utils.AssetSystemExtensions and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Utils.AssetSystemExtensions
{
}
