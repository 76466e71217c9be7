/*
 * Declares a swipe grid's navigation controls as four click events, each passing a direction
 * value, plus a pause flag and an Update call that takes the grid's current Index.
 */
using System;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;

namespace ZALVETIA.Common.UI.UserInterface.Widgets.SwipeGrid
{
    /// <summary>
    /// The direction value passed with each click event.
    /// </summary>
    public enum CellChangedDirection
    {
        Up,

        Down,

        Left,

        Right
    }

    public interface IGridControlsBehavior : IDisposable
    {
        event Action<CellChangedDirection> UpClicked;

        event Action<CellChangedDirection> DownClicked;

        event Action<CellChangedDirection> LeftClicked;

        event Action<CellChangedDirection> RightClicked;

        /// <summary>
        /// While paused, the control input is ignored.
        /// </summary>
        bool IsPaused { get; set; }

        void Update(Index index);
    }
}
