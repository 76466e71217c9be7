/*
 * Reference scene object plus an Angle that the movable render node applies every frame.
 */
using TelmeRia.Shared.Slot.Common.ReferenceObjects;

namespace TelmeRia.Slot.Slot.Slot178.Animation.Reference
{
    public class Slot178ReferenceFlyingObject: ReferenceSceneObject
    {
        public float Angle;
    }
}
