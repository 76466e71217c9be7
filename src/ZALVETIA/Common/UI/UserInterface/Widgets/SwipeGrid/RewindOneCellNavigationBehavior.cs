/*
 * Relays the four arrow clicks of a navigation control as events that carry a
 * CellChangedDirection, and pushes the current grid index back into that control. IsPaused gates
 * both paths: while it is set, clicks are dropped and Update neither refreshes the control nor
 * raises CurrentPageIndexChanged. Dispose must be called to detach from the control's events.
 */
using System;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;

namespace ZALVETIA.Common.UI.UserInterface.Widgets.SwipeGrid
{
    public class RewindOneCellNavigationBehavior : IGridControlsBehavior, IDisposable
    {
        private readonly IRewindOneCellNavigationControl _navigationControl;
        private readonly Index _maxPageIndex;

        public event Action<Index> CurrentPageIndexChanged;
        public event Action<CellChangedDirection> UpClicked;
        public event Action<CellChangedDirection> DownClicked;
        public event Action<CellChangedDirection> LeftClicked;
        public event Action<CellChangedDirection> RightClicked;
        public bool IsPaused { get; set; }

        public RewindOneCellNavigationBehavior(IRewindOneCellNavigationControl navigationControl, Index maxPageIndex)
        {
            _navigationControl = navigationControl;
            _maxPageIndex = maxPageIndex;

            // These subscriptions keep this object referenced by the control until Dispose removes
            // the same handlers.
            _navigationControl.UpClicked += OnUpClicked;
            _navigationControl.DownClicked += OnDownClicked;
            _navigationControl.LeftClicked += OnLeftClicked;
            _navigationControl.RightClicked += OnRightClicked;
        }
        
        private void OnUpClicked()
        {
            // A click that arrives while paused is discarded, not queued, so it has no effect once
            // IsPaused is cleared.
            if (IsPaused) return;
            UpClicked?.Invoke(CellChangedDirection.Up);
        }

        private void OnDownClicked()
        {
            if (IsPaused) return;
            DownClicked?.Invoke(CellChangedDirection.Down);
        }

        private void OnLeftClicked()
        {
            if (IsPaused) return;
            LeftClicked?.Invoke(CellChangedDirection.Left);
        }

        private void OnRightClicked()
        {
            if (IsPaused) return;
            RightClicked?.Invoke(CellChangedDirection.Right);
        }

        public void Update(Index index)
        {
            // While paused the control keeps showing its previous index, so a later Update call is
            // needed to bring it back in step.
            if (IsPaused) return;
            _navigationControl.UpdateControls(index);
            CurrentPageIndexChanged?.Invoke(index);
        }

        public void Dispose()
        {
            // Removes exactly the handlers added in the constructor; without this the control
            // would keep invoking this object.
            _navigationControl.UpClicked -= OnUpClicked;
            _navigationControl.DownClicked -= OnDownClicked;
            _navigationControl.LeftClicked -= OnLeftClicked;
            _navigationControl.RightClicked -= OnRightClicked;
        }
    }
}
