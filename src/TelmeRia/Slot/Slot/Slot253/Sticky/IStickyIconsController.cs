/*
 * Sticky icon lifecycle operations: initialize, prepare fly icons, show, restore, unstick, plus an
 * interval action for the win.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot253.Sticky
{
    public interface IStickyIconsController
    {
        void Initialize();
        
        void PrepareFlyIcons();

        void ShowStickyIcons();
        void RestoreStickyIcons();
        void UnstickIcons();

        AbstractIntervalAction GetWinAction();
    }
}
