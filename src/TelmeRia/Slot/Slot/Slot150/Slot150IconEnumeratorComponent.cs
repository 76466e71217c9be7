/*
 * Supplies the random icon ids shown on fake reels. Each engine index draws from its own range in
 * Slot150Constants.InitialFakeReelIconIndexes.
 */
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon.Slot150;
using System;

namespace TelmeRia.Slot.Slot.Slot150 {
    internal class Slot150IconEnumeratorComponent : MultiEngineIconEnumeratorComponent {
        protected override Func<int, int> GetIconsRandomFunc(int index) {
            // The function ignores its argument, so every position on an engine draws from that
            // engine's same range.
            return i => {
                Tuple<int, int> indexes = Slot150Constants.InitialFakeReelIconIndexes[index];
                return Random.Next(indexes.Item1, indexes.Item2);
            };
        }
    }
}
