/*
 * Records one running bat flight: its computed start position, which Stop matches exactly, and the
 * wrapper node it belongs to.
 */
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Minigame.MiniGame122
{
    internal struct ReelAnticipatorInfo
    {
        public readonly Vector2D StartPosition;
        public readonly AbstractNode SceneObject;

        public ReelAnticipatorInfo(Vector2D startPosition, AbstractNode sceneObject)
        {
            StartPosition = startPosition;
            SceneObject = sceneObject;
        }
    }
}
