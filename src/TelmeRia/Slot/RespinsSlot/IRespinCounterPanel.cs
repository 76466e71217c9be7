/*
 * Respin counter panel whose operations come in two forms, a direct call and an interval action:
 * show, show with a count, manual count update, decrement and hide.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.RespinsSlot
{
   public interface IRespinCounterPanel
   {
      void Show();

      void Show(int respinCount);

      void ManualUpdate(int respinCount);

      void Decrement();

      void Hide();

      AbstractIntervalAction GetShowAction();

      AbstractIntervalAction GetShowAction(int respinCount);
      
      AbstractIntervalAction GetManualUpdateAction(int respinCount);

      AbstractIntervalAction GetDecrementAction();
      
      AbstractIntervalAction GetHideAction();
   }
}
