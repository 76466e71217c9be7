/*
 * Produces a random icon index for each engine's initial fake reels, drawn within bounds taken
 * from Slot118Constants by engine index.
 */
using System;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon.Slot118;

namespace TelmeRia.Slot.Slot.Slot118
{
    internal class Slot118IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            return i =>
            {
                // The bounds depend only on the captured engine index; the lambda's argument is
                // ignored.
                var iconIndexBounds = Slot118Constants.InitialFakeReelIconIndexes[index];
                return Random.Next(iconIndexBounds.Item1, iconIndexBounds.Item2);
            };
        }
    }
}
