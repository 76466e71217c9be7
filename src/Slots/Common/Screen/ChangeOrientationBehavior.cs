using Monosyne.Scene.V3;
using Slots.Common.StagesBase;

namespace Slots.Common.Screen
{
    /// <summary>
    /// Turns a shown scene that does not support portrait by 90 degrees while the device is in
    /// portrait, so it keeps its landscape look, and back when the device turns to landscape.
    /// </summary>
    public class ChangeOrientationBehavior : ISceneBehavior
    {
        private readonly ScreenManager _screenManager;
        private AbstractNode _node;
        private float _originAngle;

        public ChangeOrientationBehavior(ScreenManager screenManager)
        {
            _screenManager = screenManager;
        }

        public void AttachTo(ContainerNode node)
        {
            if (!(node is IChangeOrientationSupport support) || support.OrientationInPortrait == OrientationInPortrait.Supported)
                return;
            _node = node;
            _originAngle = node.TransformModel.Angle;
            OnOrientationChanged(_screenManager.Orientation);
            _screenManager.OrientationChanged += OnOrientationChanged;
        }

        private void OnOrientationChanged(GameOrientation orientation)
        {
            _node.TransformModel.Angle = orientation == GameOrientation.Portrait ? 90f : _originAngle;
        }

        public void Dispose()
        {
            if (_node != null) _screenManager.OrientationChanged -= OnOrientationChanged;
        }
    }
}
