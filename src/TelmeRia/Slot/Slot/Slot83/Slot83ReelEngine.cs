/*
 * Reel engine for this slot that lays out one entity per reel cell and records each in the
 * after-braking cache by reel and line. GetForceStopedEntity reads that cache directly, so it
 * returns the entity last stored for a cell. Entities are created bottom line first, and each
 * carries its position, icon, reel, line and enumeration components, followed by one shared entity
 * for running animations.
 */
using System;
using Monosyne;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot83
{
    internal class Slot83ReelEngine : Core.ReelEngine
    {
        public Slot83ReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator, bool fixFirstLineShift)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift) { }

        /// <summary>
        /// Reads the cache filled in CreateEntities; indices outside the reel or line count throw.
        /// </summary>
        public Entity GetForceStopedEntity(int reelIndex, int lineIndex)
        {
            return AfterBrakingSystem.EntityCache[reelIndex, lineIndex];
        }

        protected override void CreateEntities()
        {
            for (var i = 0; i < InternalConfig.ReelCount; ++i)
            {
                // Starting row for the bottom line: with 5 lines, Offset.Y of -100 and symbol
                // height 100, 100/100 + 1 = 2 gives y = 3.
                var y = InternalConfig.LineCount - (int)(Math.Abs(InternalConfig.Offset.Y) / InternalConfig.SymbolSize.Y + 1f);
                for (var j = InternalConfig.LineCount - 1; j >= 0; --j)
                {
                    var entity = new Entity(EntitiesEngine);

                    // X is rounded up to a whole pixel; Y is the row number times the symbol
                    // height.
                    entity.AddComponent(ComponentNames.Position, new Vector2D((float)Math.Ceiling(i * InternalConfig.SymbolSize.X + InternalConfig.Offset.X), y * InternalConfig.SymbolSize.Y));
                    var enumeration = (uint)(InternalConfig.LineCount - j - 1);
                    // Cells within the visible reel config take the initial icon; the extra cells
                    // take the next icon in the sequence.
                    var drawableIndex = enumeration < ReelConfig.LineCount ?
                        IconEnumerator.GetInitial(i, enumeration) :
                        IconEnumerator.GetNext(i, enumeration);

                    entity.AddComponent(ComponentNames.DrawableIndex, drawableIndex);
                    entity.AddComponent(ComponentNames.ReelIndex, i);
                    entity.AddComponent(ComponentNames.LineIndex, j);

                    entity.AddComponent(ComponentNames.EnumerationIndex, enumeration);

                    entity.AddComponent(ComponentNames.Visible, true);

                    entity.Register();

                    AfterBrakingSystem.EntityCache[i, j] = entity;

                    --y;
                }
            }

            // One extra entity holds an empty list of interval actions for the ProcessAnimation
            // component.
            var commonEntity = new Entity(EntitiesEngine);
            commonEntity.AddComponent(ComponentNames.ProcessAnimation, new SetArray<Monosyne.Actions.Interval.AbstractIntervalAction>());
            commonEntity.Register();
        }
    }
}
