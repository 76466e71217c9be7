
/*
 * Settable durations for the win effect overlay and the synchronize overlay.
 */
namespace TelmeRia.Slot.Components.LockItLink
{
   public interface ILockItLinkConfig
   {
      int WinEffectOverlayDuration { get; set; }

      int SynchronizeOverlayDuration { get; set; }
   }
}
