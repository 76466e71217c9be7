using System;

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// Turns a control's input into page steps for a swipe table, and is told the page the table
    /// shows after every step.
    /// </summary>
    public interface IScrollControlsBehavior : IDisposable
    {
        event Action<NavigationWayType> IncreaseClicked;

        event Action<NavigationWayType> DecreaseClicked;

        /// <summary>
        /// While paused, the control input is ignored.
        /// </summary>
        bool IsPaused { get; set; }

        void Update(int index);
    }
}
