using System;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
   /// <summary>
   /// Represets an instance of the sticked boundle instance.
   /// </summary>
   public interface IRectLockItLinkBoundle : IDisposable
   {
      /// <summary>
      /// Root scene node of the bundle, sized by BoundleSize.
      /// </summary>
      AbstractNode BoundleRoot { get; }

      Size BoundleSize { get; }
   }
}
