/*
 * Configures the Slot125 machine as two reel engines: a 5x3 base game and a 5x5 free-spins game.
 * Both use the same scatter and wild icons. The icon enumerator receives the denomination panel.
 * The machine has no line model, and wins are mapped over all reel-position combinations.
 */
using System.Collections.Generic;
using Monosyne.Components;
using TelmeRia.Shared;
using TelmeRia.Slot.MultiEngine;
using ReelsEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using Slots.Common.Machines;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core.Lines;
using ContentSystem.Scenes;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot125
{
    internal class Slot125SlotParams : MultiEngineSlotParams
    {
        private readonly Slot125DenominationPanelComponent _denominationPanel;

        public Slot125SlotParams(Slot125DenominationPanelComponent denominationPanel)
            : base(-1, -1)
        {
            _denominationPanel = denominationPanel;
            
            FooterType = FooterType.Generals125;
            SceneVersion = SceneVersion.V2;

            SuppressLinesChangedReDraw = true;
        }

        /// <summary>
        /// Params and ReelMappings are both filled base game first, then free spins, so each index
        /// refers to the same engine in both.
        /// </summary>
        protected override void DefineSlotParams()
        {
            // main game params
            Params.Add(GetSlotParams(3, 5));
            // free game params
            Params.Add(GetSlotParams(5, 5));
        }

        /// <summary>
        /// The first argument sets LineCount. It is 3 for the base game and 5 for free spins,
        /// matching the row count in DefineMapReels.
        /// </summary>
        private DefaultGraphicsSlotParams GetSlotParams(int lineCount, int reelCount)
        {
            return new DefaultGraphicsSlotParams
            {
                LineCount = lineCount,
                ReelCount = reelCount,

                ScatterIcons = new List<IconDescr>
                {
                    new IconDescr(1, 1),
                    new IconDescr(34, 1)
                },
                WildIcons = new List<IconDescr>
                {
                    new IconDescr(2, 1),
                    new IconDescr(18, 1)
                },

                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        /// <summary>
        /// Every engine gets an enumerator of the same type, built with the shared denomination
        /// panel, and engineIndex is not passed on.
        /// </summary>
        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            return new Slot125IconEnumerator(slotColumns, slotRows, _denominationPanel);
        }

        protected override void DefineMapReels()
        {
            // base game
            var baseGameRect = new Rectangle(0, 0, 5, 3);
            var baseGameViewSize = new Size(5, 3);
            // 3 rows across 5 reels give 3^5 = 243 combinations, and WinLinesMapping covers all of
            // them.
            var baseGameCombinationCount = TelmeRia.Shared.Utils.Pow(3, 5);
            var baseGameMapping = new WinLinesMapping(1, baseGameCombinationCount);
            // The base-game engine is paired with the detector for free spins being inactive, and
            // the free-spins engine with the one for free spins being active.
            var baseGameDetector = new FreeSpinsInactivityEngineDetector();
            ReelMappings.Add(new MultiEngineReelMapping(baseGameRect, baseGameViewSize, baseGameMapping, baseGameDetector));

            // free spins
            var freeSpinsRect = new Rectangle(0, 0, 5, 5);
            var freeSpinsViewSize = new Size(5, 5);
            // 5 rows across 5 reels give 5^5 = 3125 combinations.
            var freeSpinsCombinationCount = TelmeRia.Shared.Utils.Pow(5, 5);
            var freeSpinsMapping = new WinLinesMapping(1, freeSpinsCombinationCount);
            var freeSpinsDetector = new FreeSpinsActivityEngineDetector();
            ReelMappings.Add(new MultiEngineReelMapping(freeSpinsRect, freeSpinsViewSize, freeSpinsMapping, freeSpinsDetector));
        }

        protected override Size ViewReelsSize => new Size(0, 0);

        /// <summary>
        /// Returning null means no payline model is created for this machine.
        /// </summary>
        public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            return null; // no lines
        }
    }
}
