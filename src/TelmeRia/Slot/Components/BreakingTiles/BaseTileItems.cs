/*
 * Collects tile items from a scene and acts on them as a group. Initialize finds the "tiles" node
 * and an optional "tiles_upper" node. It then asks the subclass to build one item for each
 * consecutive "item_N" child. The other methods restore tiles by position, pick unbroken tiles at
 * given positions, show or hide unbroken tiles, or reset all of them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Monosyne.Components;
using Monosyne.Scene.V3.Migration;
using Newtonsoft.Json;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Components.BreakingTiles
{
    public abstract class BaseTileItems<TItem> : ITileItems where TItem : class, ITileItem
    {
        private const string TilesName = "tiles";
        private const string UpperTiles = "tiles_upper";

        protected readonly IList<TItem> Tiles = new List<TItem>();
        
        protected GameComponent _tilesObject;

        public int Count => Tiles.Count;

        public int BrokenTilesCount => Tiles.Count(item => item.IsBroken);

        public void Initialize(GameComponent gameScene, IReelsConfig reelConfig, ISoundPlayerWrapper sound)
        {
            _tilesObject = gameScene.FindById<GameComponent>(TilesName);
            var upperObject = gameScene.FindById<GameComponent>(UpperTiles);
            
            // Scans item_0, item_1 and so on, stopping at the first missing id, so a gap ends the
            // scan. Calling Initialize again appends a second set of items.
            for (var i = 0;; i++)
            {
                var element = _tilesObject.FindById<GameComponent>($"item_{i}");
                if (element == null) break;
                // Without an upper node, the subclass receives null for sceneUpper.
                var upperElement = upperObject?.FindById<GameComponent>($"item_{i}");

                Tiles.Add(GetTile(gameScene, reelConfig, i, element, upperElement, sound));
            }
        }

        protected abstract TItem GetTile(GameComponent gameScene, IReelsConfig reelConfig, int position, GameComponent scene, GameComponent sceneUpper, 
                                        ISoundPlayerWrapper sound);

        public void Restore(IEnumerable<int> positions)
        {
            foreach (var position in positions)
            {
                // First throws when no tile has the given position.
                Tiles.First(item => item.Position == position).Restore();
            }
        }
        
        public IEnumerable<ITileItem> GetProcessTiles(List<int> positions)
        {
            // A null or empty list yields an empty result instead of filtering.
            if (positions == null || positions.Count == 0)
                return Array.Empty<ITileItem>().ConvertToArray<ITileItem>();

            // Broken tiles are left out even when their position was asked for.
            return Tiles.Where(item => IsNotBrokenTile(item) && positions.Contains(item.Position)).ToArray();
        }

        public void Hide()
        {
            foreach (var item in Tiles.Where(IsNotBrokenTile))
            {
                item.Hide();
            }
        }

        public void Show()
        {
            foreach (var item in Tiles.Where(IsNotBrokenTile))
            {
                item.Show();
            }
        }

        public void Reset()
        {
            foreach (var item in Tiles)
            {
                item.Reset();
            }
        }

        private bool IsNotBrokenTile(TItem item) => !item.IsBroken;
    }
}
