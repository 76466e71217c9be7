/*
 * Sets the node's position once, when it is attached, to half the projection size.
 */
using Monosyne;
using Monosyne.Scene.V3;

namespace Slots.Common.Screen
{
    /// <summary>
    /// Places a shown scene at the centre of the screen.
    /// </summary>
    public class CenterOnScreenBehavior : ISceneBehavior
    {
        private readonly ScreenManager _screenManager;

        public CenterOnScreenBehavior(ScreenManager screenManager)
        {
            _screenManager = screenManager;
        }

        public void AttachTo(ContainerNode node)
        {
            // For a 1280 by 720 projection the node lands at (640, 360); nothing here moves it
            // after a resize.
            node.TransformModel.Position = new Vector2D(_screenManager.Projection.Width * .5f,
                _screenManager.Projection.Height * .5f);
        }

        public void Dispose()
        {
        }
    }
}
