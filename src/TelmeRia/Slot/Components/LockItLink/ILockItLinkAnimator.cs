/*
 * Builds interval actions for the disappear, appear, win, idle and restore animations of a
 * lock-it-link item, and provides a Reset with no result.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Components.LockItLink
{
   public interface ILockItLinkAnimator
   {
      AbstractIntervalAction BuildDisappearAction();
      AbstractIntervalAction BuildAppearAction();
      AbstractIntervalAction BuildWinAction();
      AbstractIntervalAction BuildIdleAction();
      AbstractIntervalAction BuildRestoreAction();
      void Reset();
   }
}
