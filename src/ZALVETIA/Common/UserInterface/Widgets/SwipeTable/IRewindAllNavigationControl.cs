using System;

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// A control with first and last arrows that jump to the first or the last page at once.
    /// </summary>
    public interface IRewindAllNavigationControl
    {
        event Action LastClicked;

        event Action FirstClicked;

        void SetLastState(bool isEnabled);

        void SetFirstState(bool isEnabled);
    }
}
