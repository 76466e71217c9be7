/*
 * Customizes an inherited jackpot counter. The base class drives the counter, and the two
 * overrides supply the counting line and the per-glyph cell properties it uses. The counting line
 * reuses another slot's line cell type, with the shift duration taken from the jackpot config.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot211;
using TelmeRia.Slot.Slot.Slot237.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.ShiftedCounter;

namespace TelmeRia.Slot.Slot.Slot262.Jackpot
{
    internal class Slot262JackpotComponent : Slot211JackpotComponent
    {
        public Slot262JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig)
            : base(jackpotProgressiveIds, slotConfig)
        {
        }

        protected override LineCells GetCountingLine(CellPropsProvider cellPropsProvider, AbstractNode jpHolder, ContainerNode counterHolder, BitmapTextNode sample)
        {
            // Clones 50 text nodes from the sample to feed the shifting counter cells.
            List<BitmapTextNode> texts = GetClonedTexts(sample, counterHolder, 50);
            // The cell area comes from the holder's bounding rectangle and the text size from the
            // sample's renderer, so resizing either node in the scene changes the counter layout.
            return new Slot237LineCells(
                counterHolder.BoundingRect.Size(),
                sample.TextLineRenderer.Size,
                JackpotConfig.JackpotShiftDuration,
                texts,
                cellPropsProvider);
        }

        protected override CellPropsProvider GetCellPropsProvider()
        {
            // Glyph '1' gets its own cell shift of 0.2 on top of the base settings.
            return base.GetCellPropsProvider().WithCellShift('1', 0.2f);
        }
    }
}
