/*
 * Bounded cache of textures keyed by Index. Entries are held both in a dictionary for lookup and
 * in a list sorted by each index's squared distance from row 0, column 0. CacheImage uploads pixel
 * data into a new texture wrapped in a one-frame SpriteFrameSheet. When the cache is full, it
 * first evicts whichever end of the sorted list lies farther from the incoming index. Every stored
 * sheet gets AddReference on insert and Release on removal or clearing.
 */
using System;
using System.Collections.Generic;
using Monosyne.Graphics;
using Monosyne.Images;
using Monosyne.Utils;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;
using Monosyne.Sprite;

namespace ZALVETIA.Common.UserInterface.MonosyneV1.Widgets
{
    /// <summary>
    /// Orders items by Column² + Row², measured from the origin and not from any current view.
    /// Different indices can tie, for example (row 1, column 2) and (row 2, column 1) both score 5.
    /// </summary>
    public class IndexComparer : IComparer<IndexItem>
    {
        public int Compare(IndexItem index1, IndexItem index2)        
        {
            var distance1 = index1.Index.Column * index1.Index.Column + index1.Index.Row * index1.Index.Row;
            var distance2 = index2.Index.Column * index2.Index.Column + index2.Index.Row * index2.Index.Row;
            return (distance1 - distance2);
        }
    }

    public class ImagesCache : IDataConsumer, IDisposable
    {
        IGraphicsDevice device;
        /// <summary>
        /// Number of entries allowed before CacheImage evicts one.
        /// </summary>
        int cacheSize;

        IndexComparer comparer = new IndexComparer();

        /// <summary>
        /// Holds the same entries as indexMap, kept in ascending comparer order so its two ends are
        /// the nearest and farthest from the origin.
        /// </summary>
        List<IndexItem> sortedItemList = new List<IndexItem>();
        Dictionary<Index, SpriteFrameSheet> indexMap = new Dictionary<Index, SpriteFrameSheet>();

        public ImagesCache(IGraphicsDevice device, int cacheSize)
        {
            this.device = device;
            this.cacheSize = cacheSize;
        }

        /// <summary>
        /// Does nothing for an index that is already cached, so repeated deliveries never replace a
        /// texture.
        /// </summary>
        public void CacheImage(IntPtr data, SurfaceFormat format, int width, int height, Index index)
        {
            if (NeedData(index))
            {
                // Trace: a full cache whose first item is (0,0) and last is (5,5), with an
                // incoming (row 5, column 4). The first end scores 16+25=41 and the last scores 1,
                // so (0,0) is evicted. Only the two ends are considered, and on a tie the last
                // item goes.
                if (sortedItemList.Count >= cacheSize)
                {
                    var item1 = sortedItemList[0];
                    var item2 = sortedItemList[sortedItemList.Count - 1];

                    var columnDiff = item1.Index.Column - index.Column;
                    var rowDiff = item1.Index.Row - index.Row;
                    int dist1 = (columnDiff * columnDiff + rowDiff * rowDiff);

                    columnDiff = item2.Index.Column - index.Column;
                    rowDiff = item2.Index.Row - index.Row;
                    int dist2 = (columnDiff * columnDiff + rowDiff * rowDiff);

                    if (dist1 > dist2)
                        RemoveItem(item1);
                    else
                        RemoveItem(item2);
                }
                
                Texture2D texture = device.CreateTexture<Texture2D>(format, width, height, true, data);
                var frame = SpriteFrame.Create(width, height);
                var spriteFrameSheet = new SpriteFrameSheet(texture, new SpriteFrame[] { frame });

                var indexItem = new IndexItem() { Index = index, Item = spriteFrameSheet };
                AddItem(indexItem);
            }
        }

        /// <summary>
        /// Returns null when the index is not cached.
        /// </summary>
        public SpriteFrameSheet GetImage(Index index)
        {
            SpriteFrameSheet result = null;
            indexMap.TryGetValue(index, out result);

            return result;
        }

        protected void AddItem(IndexItem item)
        {
            // BinarySearch returns the complement of the insertion point when no equal-distance
            // item exists. If a tying item is found, the new one goes at that item's position.
            var index = sortedItemList.BinarySearch(item, comparer);
            if (index < 0) index = ~index;

            sortedItemList.Insert(index, item);
            // Add throws on a duplicate key. CacheImage's NeedData check keeps that from
            // happening.
            indexMap.Add(item.Index, item.Item);
            item.Item.AddReference();
        }

        protected void RemoveItem(IndexItem item)
        {
            sortedItemList.Remove(item);
            indexMap.Remove(item.Index);
            // Drops the reference taken in AddItem.
            item.Item.Release();
        }

        public void RemoveAll()
        {
            // Releases each sheet before both containers are cleared, balancing the AddReference
            // made per entry.
            for (int i = 0; i < sortedItemList.Count; ++i)
            {
                sortedItemList[i].Item.Release();
            }
            sortedItemList.Clear();
            indexMap.Clear();
        }

        public bool NeedData(Index index)
        {
            return !indexMap.ContainsKey(index);
        }


        ~ImagesCache()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sheets are released only when disposing is true, so the finalizer releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveAll();
            }
        }
    }


}
