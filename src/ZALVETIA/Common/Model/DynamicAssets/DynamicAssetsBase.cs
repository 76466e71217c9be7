/*
 * Base class for content whose images and texts come from a dynamic assets service. A subclass
 * names the assets it needs, and PreloadAsync fetches them by numeric id or by string key,
 * replacing both caches. After that, GetAssetV3 wraps a cached stream in a new image node and
 * GetTextAsset returns cached text. Before any preload, or for a name the service did not return,
 * both getters return null.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.API;
using ZALVETIA.Common.Utils;
using Slots.Common.Models;
using WebImageNode = Slots.Common.Models.WebImageNode;

namespace ZALVETIA.Common.Model.DynamicAssets
{
    public abstract class DynamicAssetsBase
    {
        private readonly IDynamicAssetsService _assetsService;
        private readonly Game _game;

        /// <summary>
        /// Each preload requests exactly this set of names, for both images and texts.
        /// </summary>
        protected abstract string[] GetAllAssetNames();
        
        private IDictionary<string, Stream> _assetCache = new Dictionary<string, Stream>();

        private IDictionary<string, string> _textAssetCache = new Dictionary<string, string>();

        protected DynamicAssetsBase(Game game, IDynamicAssetsService assetsService)
        {
            _assetsService = assetsService;
            _game = game;
        }

        /// <summary>
        /// Each call builds a new node over the same cached stream, so nodes made for one name
        /// share that stream.
        /// </summary>
        protected WebImageNode GetAssetV3(string name)
        {
            _assetCache.TryGetValue(name, out var stream);

            return stream == null ? null : CreateAssetV3(stream);
        }

        protected string GetTextAsset(string name)
        {
            _textAssetCache.TryGetValue(name, out var stream);
            
            return stream;
        }

        /// <summary>
        /// Skips a null or disposed asset and a null holder. Otherwise it detaches the node from
        /// its current parent before placing it as the holder's only child.
        /// </summary>
        public void SetSingleChild(WebImageNode asset, ContainerNode holder)
        {
            if (asset == null || asset.IsDisposed)
            {
                return;
            }

            if (holder == null)
            {
                return;
            }

            (asset.Parent as ContainerNode)?.RemoveChild(asset);
            holder.SetSingleChild(asset);
        }

        private WebImageNode CreateAssetV3(Stream stream)
        {
            return new WebImageNode(_game)
            {
                Stream = stream
            };
        }
        
        public async Task PreloadAsync(long assetId)
        {
            // An id of zero or less is ignored, and the caches keep their previous content.
            if (assetId <= 0)
            {
                return;
            }

            var names = GetAllAssetNames();

            var assets = await _assetsService.GetImageAssetsWithCache(assetId, names);

            // The cache is replaced, not merged, so assets from an earlier preload are dropped.
            // Images are swapped in before the text request finishes, so for a short time the two
            // caches can come from different loads.
            _assetCache = assets;

            var textAssets = await _assetsService.GetTextAssetsWithCache(assetId, names);

            _textAssetCache = textAssets;
        }
        
        public async Task PreloadAsync(string assetKey)
        {
            // Works like the id overload but uses a string key; a null or empty key is ignored.
            if (string.IsNullOrEmpty(assetKey))
            {
                return;
            }

            var names = GetAllAssetNames();

            var assets = await _assetsService.GetImageAssetsWithCache(assetKey, names);

            _assetCache = assets;

            var textAssets = await _assetsService.GetTextAssetsWithCache(assetKey, names);

            _textAssetCache = textAssets;
        }
    }
}
