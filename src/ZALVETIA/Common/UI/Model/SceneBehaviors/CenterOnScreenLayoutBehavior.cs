/*
 * Centers a node on screen by placing both its position and its origin at the midpoint of the
 * current projection.
 */
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.Model.SceneBehaviors
{
	public class CenterOnScreenLayoutBehavior : ISceneBehavior
	{
		private readonly ScreenManager _screenManager;

		public CenterOnScreenLayoutBehavior(ScreenManager screenManager)
		{
			_screenManager = screenManager;
		}

		public void AttachTo(ContainerNode node)
		{
			// With a 1280x720 projection both become (640, 360); this is set once here and is not
			// updated later.
			node.TransformModel.Position = node.TransformModel.Origin = new Monosyne.Vector2D(_screenManager.Projection.Width * .5f, _screenManager.Projection.Height * .5f);
		}

		public void Dispose()
		{
		}
	}
}
