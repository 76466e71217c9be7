/*
 * Scene object with a start position that tries to draw itself through a reference render object
 * and reports success as a bool.
 */
using Monosyne;
using Monosyne.Graphics;

namespace TelmeRia.Slot.Components.ReferenceAnimation
{
   public interface IReferenceSceneObject
   {
      Vector2D StartPosition { get; }

      bool TryDrawSelf(Game game, RenderContext renderContext, IBaseReferenceRenderObject render);
   }
}
