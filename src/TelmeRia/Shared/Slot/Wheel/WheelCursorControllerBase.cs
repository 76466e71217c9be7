using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Wheel
{
    /// <summary>
    /// Drives the wheel cursor node through its scene states: "idle" while the wheel spins freely,
    /// "drop" as the wheel comes to its stop.
    /// </summary>
    public class WheelCursorControllerBase
    {
        protected const string IdleState = "idle";
        protected const string DropState = "drop";

        protected readonly ControlNode Cursor;

        public WheelCursorControllerBase(ControlNode cursor)
        {
            Cursor = cursor;
        }

        public virtual void ToIdle()
        {
            Cursor.PostStateMachineEvent(IdleState);
        }

        /// <summary>
        /// An action that drops the cursor when it runs; callers time it to end with the spin.
        /// </summary>
        public virtual AbstractIntervalAction GetDropAction()
        {
            return new FuncIntervalAction(() => Cursor.PostStateMachineEvent(DropState));
        }
    }
}
