/*
 * Counter line cells that scale along Y and center the scaled row of cells vertically inside the
 * holder.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using Slots.Common.ShiftedCounter;
using static Slots.Common.ShiftedCounter.CellsListExt;

namespace TelmeRia.Slot.Slot.Slot237.Jackpot
{
    internal class Slot237LineCells : LineCells
    {
        public Slot237LineCells(Size holderSize, Size cellSize, int shiftDuration, IEnumerable<GameComponent> availableTexts, CellPropsProvider cellPropsProvider) 
            : base(holderSize, cellSize, shiftDuration, availableTexts, cellPropsProvider)
        {
        }
        
        protected override bool IsUseYScale => true;
        
        protected override void CenterVertically()
        {
            // The scale comes from the holder width; for example, holder height 100, cell height
            // 80 and scale 0.5 give y = (100 - 40) / 2 = 30.
            _activeCells.SetPositionY((_holderSize.Height - _cellSize.Height * _activeCells.GetCellsScale(_holderSize.Width)) / 2f);
        }
    }
}
