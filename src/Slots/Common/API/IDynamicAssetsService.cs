using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Slots.Common.API
{
    /// <summary>
    /// Server-side assets of a feature, by asset id (or asset key) and asset names; answers are cached.
    /// </summary>
    public interface IDynamicAssetsService
    {
        Task<IDictionary<string, Stream>> GetImageAssetsWithCache(long assetId, string[] names);

        Task<IDictionary<string, string>> GetTextAssetsWithCache(long assetId, string[] names);

        Task<IDictionary<string, Stream>> GetImageAssetsWithCache(string assetKey, string[] names);

        Task<IDictionary<string, string>> GetTextAssetsWithCache(string assetKey, string[] names);
    }
}
