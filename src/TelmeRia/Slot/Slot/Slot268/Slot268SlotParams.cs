/*
 * Slot parameters for this machine: V3 scenes, separated resource naming, low icons 7 through 10,
 * and two super symbols whose id, height and width come from the regular config. The icon
 * enumerator is built from those super symbols together with the reel count, line count and
 * correction function.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.SlotCommon.Slot268;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot268
{
    public class Slot268SlotParams : SymbolIconsSlotParams
    {
        private readonly int _tallIconId1;
        private readonly int _tallIcon1Height;
        private readonly int _tallIcon1Width;

        private readonly int _tallIconId2 ;
        private readonly int _tallIcon2Height;
        private readonly int _tallIcon2Width;
        
        public Slot268SlotParams(ISlot268RegularConfig regularConfig)
        {
            SceneVersion = SceneVersion.V3;
            _tallIconId1 = regularConfig.TallIconId1;
            _tallIcon1Height = regularConfig.TallIcon1Height;
            _tallIcon1Width = regularConfig.TallIcon1Width;
            _tallIconId2 = regularConfig.TallIconId2;
            _tallIcon2Height = regularConfig.TallIcon2Height;
            _tallIcon2Width = regularConfig.TallIcon2Width;
            // Enumerable.Range takes a start and a count, so this adds 7, 8, 9 and 10.
            LowIcons.AddRange(Enumerable.Range(7,4));
            // This must come after the six fields are set, because CreateSuperSymbols reads them.
            // Called earlier, it would build symbols from zeros.
            SuperSymbols = CreateSuperSymbols();
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        private List<Symbol> CreateSuperSymbols()
        {
            return new List<Symbol>
            {
                new Symbol(_tallIconId1, _tallIcon1Height, _tallIcon1Width),
                new Symbol(_tallIconId2, _tallIcon2Height, _tallIcon2Width)
            };
        }

        /// <summary>
        /// Uses the SuperSymbols list set in the constructor.
        /// </summary>
        public override IIconEnumerator CreateIconEnumerator()
        {
            return new SymbolEnumerator(ReelCount, LineCount, SuperSymbols, CorrectionFunc);
        }

    }
}
