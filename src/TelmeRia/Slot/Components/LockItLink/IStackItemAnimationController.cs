/*
 * Animation controller for one stack item: exposes its BoundleRoot node and the stack, has an
 * Initialize step, and builds appear, disappear, win, idle and restore interval actions.
 */
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.LockItLink
{
   public interface IStackItemAnimationController<out TItem>
   {
      AbstractNode BoundleRoot { get; }

      TItem Stack { get; }

      void Initialize();

      AbstractIntervalAction GetAppearAction();

      AbstractIntervalAction GetDisappearAction();

      AbstractIntervalAction GetWinAction();

      AbstractIntervalAction GetIdleAction();

      AbstractIntervalAction GetRestoreAction();
   }
}
