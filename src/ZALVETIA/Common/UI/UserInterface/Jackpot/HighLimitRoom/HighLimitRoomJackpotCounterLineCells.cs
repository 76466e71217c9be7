/*
 * Adjusts the inherited line-of-cells layout for the high-limit-room counter by changing where
 * cells sit vertically and the height used for new positions.
 */
using Monosyne;
using Monosyne.Components;
using Slots.Common.ShiftedCounter;
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot.HighLimitRoom
{
    public class HighLimitRoomJackpotCounterLineCells : LineCells
    {
        public HighLimitRoomJackpotCounterLineCells(Size holderSize, Size cellSize, int shiftDuration, IEnumerable<GameComponent> availableTexts, CellPropsProvider cellPropsProvider) :
            base(holderSize, cellSize, shiftDuration, availableTexts, cellPropsProvider)
        {
        }

        protected override void CenterVertically()
        {
            // Offsets the scaled cells by a fifth of the leftover holder height instead of half,
            // so they sit above true center; e.g. holder height 100, cell height 40, scale 1.5
            // gives (100 - 60) / 5 = 8.
            _activeCells.SetPositionY((_holderSize.Height - _cellSize.Height * _activeCells.GetCellsScale(_holderSize.Width)) / 5f);
        }

        protected override int GetNewPositionHeight()
        {
            // New positions use the full holder height, independent of cell size or scale.
            return _holderSize.Height;
        }
    }
}
