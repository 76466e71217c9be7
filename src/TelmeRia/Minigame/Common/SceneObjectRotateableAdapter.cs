using Monosyne.Components;
using Monosyne.Ext;

namespace TelmeRia.Minigame.Common
{
    /// <summary>
    /// A mini game's scene object (a wheel) turned through its transform's angle, in degrees.
    /// </summary>
    public class SceneObjectRotateableAdapter : IRotateable
    {
        private readonly GameComponent _sceneObject;

        public SceneObjectRotateableAdapter(GameComponent sceneObject)
        {
            _sceneObject = sceneObject;
        }

        public float Angle
        {
            get => _sceneObject.GetTransformModel().Angle;
            set => _sceneObject.GetTransformModel().Angle = value;
        }
    }
}
