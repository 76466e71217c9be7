using System;

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// A control with next and previous arrows that step one page at a time.
    /// </summary>
    public interface IRewindOneNavigationControl
    {
        event Action NextClicked;

        event Action PreviousClicked;

        void SetNextState(bool isEnabled);

        void SetPreviousState(bool isEnabled);
    }
}
