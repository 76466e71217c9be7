/*
 * Reel engine for the rhombus layout whose columns have 3, 4, 5, 4 and 3 rows. The same class
 * serves both the base game and free spins; a constructor flag picks which constant table
 * ReelsColumnsHeight returns. Stop hands the result tape to the icon enumerator and then issues
 * the stop command for the reel.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot143
{
    internal class Slot143ReelEngine : RhombusSlotReelEngine
    {
        public override IReadOnlyList<int> ReelsColumnsHeight => _isBaseReelEngine
                                                                     ? Slot143Constants.BaseGameReelsColumnsHeight
                                                                     : Slot143Constants.FsReelsColumnsHeight;

        private readonly bool _isBaseReelEngine;

        public Slot143ReelEngine(Game game, 
                                 IReelsIconsObject iconRenderObject, 
                                 IReelsIconsObject animIconRenderObject, 
                                 IIconModel iconModel,
                                 IReelsConfig config, 
                                 IIconEnumerator iconEnumerator, 
                                 IRhombusReelEngineOffsetCalculator offsetCalculator, 
                                 bool fixFirstLineShift, 
                                 bool isBaseReelEngine) : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, new []{3,4,5,4,3}, offsetCalculator, fixFirstLineShift)
        {
            _isBaseReelEngine = isBaseReelEngine;
        }

        public override void Stop(int reelIndex, IEnumerable<int> winTapes)
        {
            // The cast requires the caller to pass a List<int>; any other sequence type throws
            // InvalidCastException.
            var winTapesList = (List<int>) winTapes; 
            IconEnumerator.SetWinTapes(reelIndex, winTapesList);
            CommandSystem.Stop(reelIndex);
        }
    }
}
