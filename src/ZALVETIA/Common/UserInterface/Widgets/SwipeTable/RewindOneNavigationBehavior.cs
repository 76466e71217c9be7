using System;

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// Next and previous arrows that step one page; the arrows are enabled only while there is a
    /// page to go to on their side.
    /// </summary>
    public class RewindOneNavigationBehavior : IScrollControlsBehavior
    {
        private readonly IRewindOneNavigationControl _navigationControl;
        private readonly int _pagesCount;

        public event Action<int> CurrentPageIndexChanged;
        public event Action<NavigationWayType> IncreaseClicked;
        public event Action<NavigationWayType> DecreaseClicked;

        /// <summary>
        /// While true, arrow presses are dropped and Update neither refreshes the arrows nor
        /// raises CurrentPageIndexChanged.
        /// </summary>
        public bool IsPaused { get; set; }

        /// <summary>
        /// Subscribes to the control's arrows here, so Dispose must be called to release them.
        /// </summary>
        public RewindOneNavigationBehavior(IRewindOneNavigationControl navigationControl, int pagesCount)
        {
            _navigationControl = navigationControl;
            _pagesCount = pagesCount;

            _navigationControl.NextClicked += OnNextClicked;
            _navigationControl.PreviousClicked += OnPreviousClicked;
        }

        private void OnNextClicked()
        {
            if (IsPaused) return;
            IncreaseClicked?.Invoke(NavigationWayType.RewindOne);
        }

        private void OnPreviousClicked()
        {
            if (IsPaused) return;
            DecreaseClicked?.Invoke(NavigationWayType.RewindOne);
        }

        /// <summary>
        /// Refreshes the arrows first, then tells listeners: on the last page next is disabled, on
        /// the first page previous is.
        /// </summary>
        public void Update(int index)
        {
            if (IsPaused) return;
            _navigationControl.SetNextState(index + 1 < _pagesCount);
            _navigationControl.SetPreviousState(index > 0);
            CurrentPageIndexChanged?.Invoke(index);
        }

        /// <summary>
        /// Only unsubscribes from the control; listeners of this object's events are left attached.
        /// </summary>
        public void Dispose()
        {
            _navigationControl.NextClicked -= OnNextClicked;
            _navigationControl.PreviousClicked -= OnPreviousClicked;
        }
    }
}
