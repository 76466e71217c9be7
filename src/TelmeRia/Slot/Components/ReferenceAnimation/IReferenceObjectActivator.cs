/*
 * Links a referenced node with a render object through Initialize, then starts it for a scene
 * object and stops it by start position.
 */
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.ReferenceAnimation
{
   internal interface IReferenceObjectActivator
   {
      AbstractNode ReferenceModelObject { get; }

      void Initialize(AbstractNode referencedObject, IBaseReferenceRenderObject render);

      void Start(IReferenceSceneObject info);

      void Stop(Vector2D startPosition);
   }
}
