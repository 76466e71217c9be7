/*
 * Stack animation controller for RectLockItLinkStackItem that also exposes its
 * IRectLockItLinkBoundle.
 */
namespace TelmeRia.Slot.Components.LockItLink.Rect
{
   public interface IRectStackItemAnimationController : IStackItemAnimationController<RectLockItLinkStackItem>
   {
      IRectLockItLinkBoundle Boundle { get; }
   }
}
