/*
 * Container that swaps the default projection's planes while its children update in portrait, so
 * they lay out against a landscape-shaped projection. For example, planes (0, 0, 720, 1280) become
 * (0, 0, 1280, 720).
 */
using Monosyne;
using Monosyne.Graphics.States;
using Monosyne.Models;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.Model.SceneBehaviors
{
	public class LayoutOrientationFixNode : ContainerNode
	{
		private readonly ScreenManager _screenManager;

		public LayoutOrientationFixNode(Game game, ScreenManager screenManager, int capacity = 0) : base(game, capacity)
		{
			_screenManager = screenManager;
		}

		public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
		{
			var backupProjection = RenderSupport.DefaultProjectionState;
			if(_screenManager.IsPortraitOrientation)
			{
				var rectangle = backupProjection.Description.Planes;
				var newRectangle = new RectangleF(rectangle.Y, rectangle.X, rectangle.Height, rectangle.Width);
				var newProjection = new ProjectionState(new ProjectionDescription { Planes = newRectangle });
				RenderSupport.DefaultProjectionState = newProjection;
			}

			base.Update(time, transformModel, customModels);

			// Restored after the update so nodes outside this container keep the original
			// projection.
			RenderSupport.DefaultProjectionState = backupProjection;
		}
	}
}
