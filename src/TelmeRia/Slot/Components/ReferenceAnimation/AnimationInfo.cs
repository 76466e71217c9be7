/*
 * Holds a start position and a scene component, both set once in the constructor and then exposed
 * read-only.
 */
using Monosyne;
using Monosyne.Components;

namespace TelmeRia.Slot.Components.ReferenceAnimation
{
    public class AnimationInfo
    {
        public Vector2D StartPosition { get; }
        public GameComponent SceneObject { get; }
        
        public AnimationInfo(Vector2D startPosition, GameComponent sceneObject)
        {
            StartPosition = startPosition;
            SceneObject = sceneObject;
        }
    }
}
