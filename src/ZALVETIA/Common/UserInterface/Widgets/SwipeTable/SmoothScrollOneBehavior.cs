/*
 * Forwards a navigation control's next and previous scroll requests as increase and decrease
 * clicks tagged SmoothScrollOne, unless paused. The constructor subscribes to the control and
 * Dispose unsubscribes.
 */
using System;

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// Turns a control's own scroll requests into one-page steps; it shows nothing, so a page
    /// update leaves it as it is.
    /// </summary>
    public class SmoothScrollOneBehavior : IScrollControlsBehavior
    {
        private readonly ISmoothScrollOneNavigationControl _navigationControl;

        public event Action<NavigationWayType> IncreaseClicked;
        public event Action<NavigationWayType> DecreaseClicked;

        /// <summary>
        /// While true, requests are dropped, not queued for later.
        /// </summary>
        public bool IsPaused { get; set; }

        public SmoothScrollOneBehavior(ISmoothScrollOneNavigationControl navigationControl)
        {
            _navigationControl = navigationControl;

            _navigationControl.ScrollToNext += OnScrollToNext;
            _navigationControl.ScrollToPrevious += OnScrollToPrevious;
        }

        private void OnScrollToNext()
        {
            if (IsPaused) return;
            IncreaseClicked?.Invoke(NavigationWayType.SmoothScrollOne);
        }

        private void OnScrollToPrevious()
        {
            if (IsPaused) return;
            DecreaseClicked?.Invoke(NavigationWayType.SmoothScrollOne);
        }

        public void Update(int index)
        {
        }

        public void Dispose()
        {
            // Unsubscribing lets the control drop its references to this behavior; without it,
            // requests would still be forwarded after disposal.
            _navigationControl.ScrollToNext -= OnScrollToNext;
            _navigationControl.ScrollToPrevious -= OnScrollToPrevious;
        }
    }
}
