/*
 * Sets the drawable icon id of every reel entity that has a drawable index and a position. The id
 * for each entity comes from a caller-supplied function of its reel and line. SetRandom uses Set
 * with a function that draws each id from an inclusive range.
 */
using TelmeRia.Core;
using Monosyne.Entities;
using ReelsEngine.Components;
using System;

namespace TelmeRia.Slot.Slot.Slot240.FreeSpins
{
 
    public class InitialReelsSetter : IInitialReelsSetter
    {
        public void Set(ReelEngine engine, ReelSetterFunction generateIcon)
        {
            var en = engine.EntitiesEngine;
            // The filter requires only DrawableIndex and Position, yet line and reel indices are
            // then read from every matched entity.
            var filter = en.GetFilterByName(new[] { ComponentNames.DrawableIndex, ComponentNames.Position });
            var entities = en.GetEntities(filter).Array;
            var indexDrawable = en.GetComponentIndex(ComponentNames.DrawableIndex);
            var indexLine = en.GetComponentIndex(ComponentNames.LineIndex);
            var indexReel = en.GetComponentIndex(ComponentNames.ReelIndex);

            foreach (var entitie in entities)
            {
                var line = entitie.Get<int>(indexLine);
                var reel = entitie.Get<int>(indexReel);
                var setId = generateIcon(reel, line);
                entitie.Set(indexDrawable, setId);
            }
        }

        public void SetRandom(ReelEngine engine, int minIconId, int maxIconId)
        {
            var random = new Random();
            // Random.Next excludes its upper bound, so one is added: min 1 and max 10 give Next(1,
            // 11), which yields 1 to 10.
            var inclusiveMaxIconId = maxIconId + 1;

            Set(engine, (r, l) => random.Next(minIconId, inclusiveMaxIconId));
        }
    }
}
