/*
 * Extends the base reel nudge by preloading the symbols that will scroll into view. For each of
 * the offset incoming positions it takes a symbol from the win tape and tells the icon enumerator
 * which symbol belongs at each enumeration index. Only then does the base movement run. Only
 * positive-Y nudges write the drawable directly onto cached entities; both directions map
 * enumeration indices.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.Nudging;
using Monosyne;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.EntityTools;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221NudgeReelSystem : NudgeReelSystem
    {
        private readonly IDynamicNudgingIconEnumerator _nudgingIconEnumerator;
        private readonly IEntityCache _entityCache;

        public Slot221NudgeReelSystem(Engine engine, IDynamicNudgingIconEnumerator enumerator, IReelsConfig config, IEntityCache cache, EntityComponentCollection components) 
            : base (engine, enumerator, config, components)
        {
            _nudgingIconEnumerator = enumerator;
            _entityCache = cache;
        }
        
        public override void NugdeReel(int reel, uint offset, IList<int> winTape, Vector2D velocity)
        {
            var axis = Math.Sign(velocity.Y);
            var factor = axis * -1;
            var start = axis < 0 ? Config.LineCount - 1 : 0;
            var startEnumIndex = _entityCache[reel, start].Get<uint>(Components.EnumerationIndex);

            for (int i = 1; i <= offset; i++)
            {
                var lineIndex = (start + i) * factor;
                var winIndex = (int)(lineIndex + offset * axis);
                var easyWinSymbol = winTape[winIndex];
                if (axis > 0 && _entityCache.TryGet(reel, lineIndex, out var entity))
                {
                    entity.Set(Components.DrawableIndex, easyWinSymbol);
                }

                // The enumeration index moves one step per position in the nudge direction,
                // starting from the entity at the start line.
                var enumIndex = startEnumIndex + i * axis;
                _nudgingIconEnumerator.MapNudgedWinIndex(reel, (uint)enumIndex, easyWinSymbol);
            }
            
            base.NugdeReel(reel, offset, winTape, velocity);
        }
    }
}
