using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;

namespace Slots.Common.ShiftedCounter
{
    /// <summary>
    /// A counter line kept at the middle of its holder's width.
    /// </summary>
    public class HolderCenteringLineCells : LineCells
    {
        public HolderCenteringLineCells(Size holderSize, Size cellSize, int shiftDuration,
            IEnumerable<GameComponent> availableTexts, CellPropsProvider cellPropsProvider)
            : base(holderSize, cellSize, shiftDuration, availableTexts, cellPropsProvider)
        {
        }

        protected override float GetStartX(float lineWidth)
        {
            return (_holderSize.Width - lineWidth) / 2f;
        }
    }
}
