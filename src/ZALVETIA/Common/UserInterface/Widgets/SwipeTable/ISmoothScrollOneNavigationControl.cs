using System;

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// A control that asks on its own (for example on a timer) to scroll one page on.
    /// </summary>
    public interface ISmoothScrollOneNavigationControl
    {
        event Action ScrollToNext;

        event Action ScrollToPrevious;
    }
}
