/*
 * Builds reel entities on an engine and registers each one. Every entity gets a position, drawable
 * index, reel and line indices, an enumeration index and a true Visible flag. The line-number
 * overload turns a line into a position through CalculateEntityPosition. The bulk overload fills
 * every reel from the highest line index down, picks each icon from the icon enumerator, and
 * returns the entities reel by reel.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Entities;

namespace ReelsEngine.EntityTools
{
    public class EntityFactory : IEntityFactory
    {
        private readonly Engine _engine;
        private readonly EntityComponentCollection _entityComponents;
        private readonly InternalReelsConfig _config;
        private readonly IReelsConfig _reelsConfig;
        private readonly IIconEnumerator _iconEnumerator;

        public EntityFactory(Engine entitiesEngine, EntityComponentCollection entityComponents,
                             InternalReelsConfig config, IReelsConfig reelsConfig, IIconEnumerator iconEnumerator)
        {
            _engine = entitiesEngine; 
            _entityComponents = entityComponents;
            _config = config;
            _reelsConfig = reelsConfig;
            _iconEnumerator = iconEnumerator;
        }

        public Entity CreateAndInitialize(int reelIndex, int lineIndex,
            Vector2D position, int drawableIndex, uint enumerationIndex)
        {
            var entity = new Entity(_engine);
            entity.Add(_entityComponents.Position, position);

            entity.Add(_entityComponents.DrawableIndex, drawableIndex);
            entity.Add(_entityComponents.ReelIndex, reelIndex);
            entity.Add(_entityComponents.LineIndex, lineIndex);    
            entity.Add(_entityComponents.EnumerationIndex,  enumerationIndex);
            entity.Add(_entityComponents.Visible, true);

            entity.Register();

            return entity;     
        }

        public Entity CreateAndInitialize(int reelIndex, int lineIndex, int lineNumber,
                                          int drawableIndex, uint enumerationIndex)
        {
            return CreateAndInitialize(reelIndex, lineIndex,
                CalculateEntityPosition(reelIndex, lineNumber), drawableIndex,
                enumerationIndex);
        }

        public IList<Entity> CreateAndInitialize(int firstLineShift)
        {
            var result = new List<Entity>();
            // The offset in symbol heights plus one, truncated, and the shift are taken from the
            // line count: LineCount 5, Offset.Y -150, SymbolSize.Y 100 and shift 0 give 5 -
            // (int)2.5 - 0 = 3.
            var visibleLineCount = _config.LineCount - 
                (int)(Math.Abs(_config.Offset.Y) / _config.SymbolSize.Y + 1)
                                                  - firstLineShift;                // LineShift

            for (var reelIndex = 0; reelIndex < _config.ReelCount; reelIndex++)
            {
                var line = visibleLineCount;

                for (var lineIndex = _config.LineCount - 1; lineIndex >= 0; lineIndex--)
                {
                    var pos = CalculateEntityPosition(reelIndex, line);
                    var enumerationIndex = (uint) (_config.LineCount - lineIndex - 1);
                    
                    int iconIndex;
                    // Enumeration indices below the outer config's line count take initial icons
                    // and the rest take next ones; with 5 internal and 3 outer lines, indices 0 to
                    // 2 use GetInitial and 3 to 4 use GetNext.
                    if (enumerationIndex < _reelsConfig.LineCount)
                    {
                        iconIndex = _iconEnumerator.GetInitial(reelIndex, enumerationIndex);
                    }
                    else
                    {
                        iconIndex = _iconEnumerator.GetNext(reelIndex, enumerationIndex);
                    }

                    var entity = CreateAndInitialize(reelIndex, lineIndex, pos, iconIndex, enumerationIndex);

                    line--;
                    result.Add(entity);
                }
            }

            return result;
        }

        protected virtual Vector2D CalculateEntityPosition(int reelIndex, int line)
        {
            var pos = new Vector2D(
                (float) Math.Ceiling(reelIndex * _config.SymbolSize.X + _config.Offset.X),
                line * _config.SymbolSize.Y);
            return pos;
        }
    }
}
