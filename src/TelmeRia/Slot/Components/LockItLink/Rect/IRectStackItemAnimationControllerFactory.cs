/*
 * Creates a rect stack animation controller for a stack item asynchronously, with a cancellation
 * token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
   public interface IRectStackItemAnimationControllerFactory
   {
      Task<IRectStackItemAnimationController> CreateAsync(RectLockItLinkStackItem item, CancellationToken token);
   }
}
