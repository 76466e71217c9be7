/*
 * Configures a slot with one reel and three rows, the V3 scene and the second footer type. The
 * bonus, scatter and wild icon lists are empty, and there is one super symbol per long icon id.
 * CreateReelConfig measures the symbol size from the start and end holder markers in the scene,
 * then shifts the reels up so the tallest super symbol fits. CorrectionFunc replaces a symbol with
 * a random not-landed icon.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext.Utils;
using Monosyne.Models;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot159
{
    internal class Slot159SlotParams : SymbolIconsSlotParams
    {
        public Slot159SlotParams()
        {
            FooterType = FooterType.Footer2;
            LineCount = 3;
            ReelCount = 1;
            SceneVersion = SceneVersion.V3;

            BonusIcons = new List<IconDescr>();
            ScatterIcons = new List<IconDescr>();
            WildIcons = new List<IconDescr>();
            SuperSymbols = new List<Symbol>();
            // Each super symbol is built from LineCount and ReelCount, so both must be set before
            // this loop runs.
            foreach (var iconId in Slot159Constants.LongIcons)
            {
                SuperSymbols.Add(new Symbol(iconId, LineCount, ReelCount));
            }
        }

        public override IReelsConfig CreateReelConfig(GameComponent so)
        {
            var holder = so.BfSearch<ControlNode>(ResourceConvention.IconsHolderName);
            TransformModel startPos = holder.BfSearch<ControlNode>(ResourceConvention.SlotStartHolderName).TransformModel;
            TransformModel endPos = holder.BfSearch<ControlNode>(ResourceConvention.SlotEndHolderName).TransformModel;

            // Height divides the distance between the start and end markers by LineCount - 1. For
            // example, start Y 0 and end Y 200 with 3 lines gives symbols 100 high, and the reel
            // area is then 300 high.
            var symbolSize = new Vector2D((endPos.Position.X - startPos.Position.X) / ReelCount, (endPos.Position.Y - startPos.Position.Y) / (LineCount - 1));
            var config = new DefaultReelsConfig(new Vector2D(holder.TransformModel.Position), new Vector2D(symbolSize.X * ReelCount, symbolSize.Y * LineCount), symbolSize, ReelCount, LineCount);
            // Max throws if LongIcons is empty, because SuperSymbols then has no items.
            var maxSuperSymbolHeight = SuperSymbols.Max(symbol => symbol.Height) - 1;
            // For example, a tallest super symbol of height 3 gives an offset of minus 2 symbol
            // heights, which is -200 for symbols 100 high.
            config.Offset = new Vector2D(0, -config.SymbolSize.Y * maxSuperSymbolHeight);
            
            return config;
        }

        protected override int CorrectionFunc(int index)
        {
            // Each call picks a fresh random entry from NotLandedIcons.
            var randomIndex = RandomUtils.Next(0, Slot159Constants.NotLandedIcons.Count);
            return Slot159Constants.NotLandedIcons[randomIndex];
        }
    }
}
