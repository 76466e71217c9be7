/*
 * A single tile: priority, broken flag, position and middle point, restore, hide, show and reset,
 * plus interval actions for its background and for breaking with an integer offset.
 */
using Monosyne;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Components.BreakingTiles
{
   public interface ITileItem
   {
      int Priority { get; }

      bool IsBroken { get; }

      int Position { get; }

      Vector2D MiddlePoint { get; }

      void Restore();

      AbstractIntervalAction GetBackgroundAction();

      AbstractIntervalAction GetBreakAction(int offset);

      void Hide();

      void Show();

      void Reset();
   }
}
