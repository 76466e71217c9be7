/*
 * Default regular-game settings for a 5 by 5 grid, including mystery symbol ids, engine start and
 * stop delays and the diagonal engine strip. The outer slot config reads it from the "regular"
 * JSON section.
 */
using System.Collections.Generic;
using static TelmeRia.Shared.Utils;

namespace TelmeRia.Slot.Slot.Slot272.Config.Regular
{
    public class Slot272RegularConfig : ISlot272RegularConfig
    {
        public int ReelCount { get; set; } = 5;
        public int LineCount { get; set; } = 5;
        public int AnticipationEngineIndex { get; set; } = 25;
        public int MysterySymbolIconId { get; set; } = 15;
        public int MysterySymbolFromServerId { get; set; } = 13;
        
        /// <summary>
        /// First slot engine is not game engine.
        /// </summary>
        public int SlotEngineStartIndex { get; set; } = 1;
        public int SlotEngineStartDelay { get; set; }
        public int SlotEngineStopDelay { get; set; } = 300;
        public int SmartFakeReelsSpinTime { get; set; } = 1500;

        /// <summary>
        /// The 5 and 5 here are literals, so they do not follow ReelCount or LineCount if those
        /// properties are changed or loaded with other values.
        /// </summary>
        public List<List<int>> DiagonalEngineStrip { get; set; } = TelmeRia.Shared.Utils.GenerateMatrixDiagonalStrip(5, 5, 1);
        public int AnimEngineIndex { get; set; }
    }
}
