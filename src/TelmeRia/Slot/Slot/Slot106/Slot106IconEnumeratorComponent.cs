/*
 * Builds the starting reels for this slot from the start-game response. Positions restored from an
 * interrupted respin are marked in a line-by-reel mask. Every other wild or character symbol is
 * replaced by a random low icon, so only the restored ones stay. The response's lists are edited
 * in place and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot106
{
    class Slot106IconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        private readonly Slot106SlotParams _slotParameters;
        private readonly Slot106ReelParams _reelParameters;
        private readonly Random _random = new Random();

        public Slot106IconEnumeratorComponent(Slot106ReelParams reelParameters, Slot106SlotParams slotParameters) : base(null)
        {
            _reelParameters = reelParameters;
            _slotParameters = slotParameters;
        }

        protected override List<List<int>> GetInitialReels
        {
            get
            {
                var initialSymbols = _responseWrapper.REStartGameResponse.InitialReels;
                var restoredRespins = _responseWrapper.GameResponse.lastSpinResult.restoredIconsIndexes;
                var mask = new bool[_slotParameters.LineCount][];

                for (var i = 0; i < mask.Length; i++)
                {
                    mask[i] = new bool[_slotParameters.ReelCount];
                }

                if(restoredRespins != null)
                {
                    foreach (var positionIndex in restoredRespins)
                    {
                        var reelIndex = positionIndex % _slotParameters.ReelCount;
                        var lineIndex = _slotParameters.LineCount - positionIndex / _slotParameters.ReelCount - 1;
                        mask[lineIndex][reelIndex] = true;
                    }
                }

                for (var i = 0; i < initialSymbols.Count; i++)
                {
                    for (var j = 0; j < initialSymbols[i].Count; j++)
                    {
                        if (!mask[i][j])
                        {
                            var index = initialSymbols[i][j];
                            if (index == Slot106ReelParams.WildId || _reelParameters.Characters.Contains(index))
                            {
                                // Random.Next's upper bound is exclusive, so any LowIcons entry
                                // can be picked.
                                initialSymbols[i][j] = _slotParameters.LowIcons[_random.Next(0 , _slotParameters.LowIcons.Count)];
                            }
                        }
                    }
                }

                return initialSymbols;
            }
        }
    }
}
