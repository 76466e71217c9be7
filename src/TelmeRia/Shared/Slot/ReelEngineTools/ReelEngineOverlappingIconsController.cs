using System.Collections.Generic;
using Monosyne.Entities;
using ReelsEngine.EntityTools;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Shared.Slot.ReelEngineTools
{
    /// <summary>
    /// Icons laid over the stopped reels, one a cell: each is an entity of the reel engine at its
    /// cell's place, drawn over the reel icon. Line animations look them up by cell and play on
    /// them instead of the icon below; Clear takes them all away, as before the next spin.
    /// </summary>
    public class ReelEngineOverlappingIconsController
    {
        private readonly IReelEngine _reelEngine;
        private readonly Dictionary<(int Reel, int Line), Entity> _icons = new Dictionary<(int Reel, int Line), Entity>();

        public ReelEngineOverlappingIconsController(IReelEngine reelEngine)
        {
            _reelEngine = reelEngine;
        }

        /// <summary>
        /// Lays the icon over its cell; an icon already over that cell is taken away first.
        /// </summary>
        public void Add(IconIndex icon)
        {
            Remove(icon.Reel, icon.Line);
            var components = _reelEngine.EntityComponents;
            var cell = _reelEngine.GetForceStopedEntity(icon.Reel, icon.Line);
            _icons[(icon.Reel, icon.Line)] = _reelEngine.EntityFactory.CreateAndInitialize(icon.Reel,
                cell.Get(components.LineIndex), cell.Get(components.Position), icon.DrawableIndex,
                cell.Get(components.EnumerationIndex));
        }

        public bool TryGet(int reel, int line, out Entity entity)
        {
            return _icons.TryGetValue((reel, line), out entity);
        }

        public void Clear()
        {
            foreach (var entity in _icons.Values)
                entity.Unregister();
            _icons.Clear();
        }

        private void Remove(int reel, int line)
        {
            if (_icons.Remove((reel, line), out var entity))
                entity.Unregister();
        }
    }
}
