using Monosyne;
using Monosyne.Components;

namespace TelmeRia.Slot.Components.ReferenceAnimation
{
   /// <summary>
   /// Special renderer object to draw/copy referenced object. Usefull to avoid algo complication.
   /// </summary>
   public interface IBaseReferenceRenderObject
   {
      /// <summary>
      /// Adds an object to be drawn by this renderer.
      /// </summary>
      void Add(IReferenceSceneObject renderedObject);

      /// <summary>
      /// Removes the object identified by its start position.
      /// </summary>
      void Remove(Vector2D start);

      GameComponent RendererComponent { get; }
   }
}
